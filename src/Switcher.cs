/*
 * Holds one background panel made of four children named background_1 to background_4. Their
 * summed rendered widths give FullImageSize, which MainCamera and Loop use to place and slide
 * panels. Each frame it culls the children, enabling a child's SpriteRenderer only while the
 * camera x is within DETECT_RANGE of that child's x plus half its width.
 */
using UnityEngine;

public class Switcher : MonoBehaviour {

    private const float DETECT_RANGE = 18.0f;

    private GameObject first;
    private GameObject second;
    private GameObject third;
    private GameObject forth;
    private Transform[] Children;
    private Transform[] CurrentChildren;
    private Transform[] PreviousChildren;

    private Stage Stage;
    private GameObject MainCamera;

    private float FullImageSize;
    private GameObject Current;
    private GameObject Previous;


    // Use this for initialization
    void Start () {
        Stage = GameObject.Find("Stage").GetComponent<Stage>();
        MainCamera = GameObject.Find("MainCamera");

        // This list is gathered once and includes this root object itself.
        Children = GetComponentsInChildren<Transform>();
        foreach (Transform child in Children)
        {
            switch (child.gameObject.name)
            {
                case "background_1":
                    this.first = child.gameObject;
                    break;
                case "background_2":
                    this.second = child.gameObject;
                    break;
                case "background_3":
                    this.third = child.gameObject;
                    break;
                case "background_4":
                    this.forth = child.gameObject;
                    break;
                default:
                    break;
            }
        }
        // Computed once in Start from the four children's rendered widths.
        this.FullImageSize = first.GetComponent<SpriteRenderer>().bounds.size.x + second.GetComponent<SpriteRenderer>().bounds.size.x + third.GetComponent<SpriteRenderer>().bounds.size.x + forth.GetComponent<SpriteRenderer>().bounds.size.x;

    }
	
	// Update is called once per frame
	void Update () {
        CheckSpriteActivate();

    }

    private void CheckSpriteActivate()
    {
        Vector3 CamPosition = MainCamera.transform.position;
        foreach (Transform child in Children)
        {

            // Any object whose name contains "Sprite" is skipped, which covers the root named
            // BackgroundSprite or CurrentBgSprite.
            if (!child.gameObject.name.Contains("Sprite"))
            {



                // For example, with the camera at x 30 and a child at x 5 with width 20, the point
                // is 15. The distance of 15 is under 18, so the child is shown.
                if (Mathf.Abs(CamPosition.x - (child.position.x + child.gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2.0f)) < DETECT_RANGE)
                {
                    child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    child.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }

            }
        }
    }
    public float GetFullImageSize() { return FullImageSize; }
}
