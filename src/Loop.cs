/*
 * Loops two decorative children, ChildObj1 and ChildObj2. Once the view has advanced one width,
 * the trailing child leapfrogs two widths forward. On stage numbers that are multiples of
 * STAGE_UNIT from 2×STAGE_UNIT on, it spawns the next background panel just right of the current
 * one. It renames the pair CurrentBgSprite and PastBgSprite so MainCamera can slide them and
 * destroy the old one. The static flag makes the spawn happen once per such stage, and its false
 * value tells MainCamera that the pair exists. Initialize resets Display, the background sprite
 * and both children.
 */
using UnityEngine;
using System;

public class Loop : MonoBehaviour
{
    /// <summary>
    /// True while no spawn has happened on the current stage. It is set false after spawning and
    /// true again on any stage that is not a spawn stage.
    /// </summary>
    public static bool CanSpawnPanel = true;

    public Sprite[] BgObjects;
    public Sprite[] BgImages;
    public GameObject[] BgSpritePrefabs;


    /// <summary>
    /// How far the view has advanced past this object since the last leapfrog.
    /// </summary>
    private float TotalMoveLength;

    private Vector3 PreviousPos;
    private Vector3 Previous1stPos;
    private Vector3 Previous2ndPos;
    private Vector3 PreviousCamPos;
    private Vector3 CurrentPos;
    private Vector3 Current1stPos;
    private Vector3 Current2ndPos;
    private Vector3 CurrentCamPos;
    private Vector3 InitialBgPos;
    private Vector3 InitialDisplayPos;
    private Vector3 InitialObj1Pos;
    private Vector3 InitialObj2Pos;
    /// <summary>
    /// Chooses which child leaps next; it alternates so the two children keep swapping places.
    /// </summary>
    private bool isFirst = true;
    private float ObjWidth;
    private GameObject MainCamera;
    private Transform[] ChildTransforms;
    private GameObject FirstObj;
    private GameObject SecondObj;
    private Stage Stage;

    /// <summary>
    /// Allows exactly one sprite swap on the stage after a panel spawn.
    /// </summary>
    private bool SpriteChangeFlg = true;
    private GameObject BgImage;
   


    private GameObject PastBgSprite;
    private GameObject CurrentBgSprite;

    private SpriteRenderer PastBgRenderer;
    private SpriteRenderer CurrentBgRenderer;

    // Use this for initialization
    void Start()
    {
        PastBgSprite = null;
        PastBgRenderer = null;


        CurrentBgSprite = GameObject.Find("BackgroundSprite");
        CurrentBgRenderer = CurrentBgSprite.GetComponent<SpriteRenderer>();
        
        BgImage = GameObject.Find("BackgroundSprite");
        this.InitialBgPos = BgImage.transform.localPosition;

        InitialDisplayPos = GameObject.Find("Display").transform.position;

        ChildTransforms = GetComponentsInChildren<Transform>();
        foreach (Transform ChildTransform in ChildTransforms)
        {
            if (ChildTransform.gameObject.name.Contains("ChildObj1"))
            {
                this.FirstObj = ChildTransform.gameObject;
                InitialObj1Pos = ChildTransform.localPosition;
            }
            else if (ChildTransform.gameObject.name.Contains("ChildObj2"))
            {
                this.SecondObj = ChildTransform.gameObject;
                InitialObj2Pos = ChildTransform.localPosition;
            }

        }
        Stage = GameObject.Find("Stage").GetComponent<Stage>();
        // The leapfrog distance is twice this width.
        this.ObjWidth = FirstObj.GetComponent<SpriteRenderer>().bounds.size.x;
        

        this.MainCamera = GameObject.Find("MainCamera");
        TotalMoveLength = 0;
        PreviousPos = this.transform.position;
        PreviousCamPos = this.MainCamera.transform.position;
    }

    public void Initialize()
    {

        GameObject GroundObj = GameObject.Find("Display");
        GroundObj.transform.position = InitialDisplayPos;
        // ObjWidth is computed again after the children's sprites are reset below.
        ObjWidth = BgObjects[0].bounds.size.x;

        
        // Before 2×STAGE_UNIT the original sprite still exists, so it is only moved back. Later it
        // has been replaced, so a fresh one is made from BgSpritePrefabs[0] under Display and
        // given the original name.
        if (Stage.GetStageNum() < Stage.STAGE_UNIT * 2)
        {
            GameObject temp = GameObject.Find("BackgroundSprite");
            temp.transform.localPosition = this.InitialBgPos;
        }else{
       
            GameObject go = Instantiate(BgSpritePrefabs[0], Vector3.zero, Quaternion.identity) as GameObject;
            go.name = "BackgroundSprite";
            go.transform.parent = GameObject.Find("Display").transform;
			go.transform.localPosition = this.InitialBgPos;
			Destroy (CurrentBgSprite);
			CurrentBgSprite = go;
           

        }




        ChildTransforms = GetComponentsInChildren<Transform>();
        foreach (Transform ChildTransform in ChildTransforms)
        {
            if (ChildTransform.gameObject.name.Contains("ChildObj1"))
            {
                ChildTransform.gameObject.GetComponent<SpriteRenderer>().sprite = BgObjects[0];
                ChildTransform.localPosition = InitialObj1Pos;
            }
            else if (ChildTransform.gameObject.name.Contains("ChildObj2"))
            {
                ChildTransform.gameObject.GetComponent<SpriteRenderer>().sprite = BgObjects[0];
                ChildTransform.localPosition = InitialObj2Pos;
            }

        }
        this.ObjWidth = FirstObj.GetComponent<SpriteRenderer>().bounds.size.x;


        PreviousPos = this.transform.position;
        PreviousCamPos = this.MainCamera.transform.position;
		isFirst = true;
		// Blocks the stage-after swap until a new panel has been spawned.
		SpriteChangeFlg = false;


    }

    void Update()
    {
        // Holding the counter at zero on stage 1 means no leapfrog happens there.
        if (Stage.GetStageNum() == 1)
        {
            TotalMoveLength = 0;
        }
        CurrentPos = this.transform.position;
        CurrentCamPos = this.MainCamera.transform.position;
        // Advance is this object's leftward move plus the camera's rightward move. For example,
        // 0.1 left and 0.4 right add 0.5.
        TotalMoveLength += PreviousPos.x - CurrentPos.x + CurrentCamPos.x - PreviousCamPos.x;
        PreviousPos = CurrentPos;
        PreviousCamPos = CurrentCamPos;

        // Leapfrogging stops after stage STAGE_UNIT+4. Moving the trailing child two widths puts
        // it just ahead of the other one.
        if (TotalMoveLength > ObjWidth && Stage.GetStageNum() <= Stage.STAGE_UNIT+4)
        {

            if (isFirst)
            {
                FirstObj.transform.Translate(ObjWidth * 2, 0, 0);
                isFirst = false;
            }
            else
            {
                SecondObj.transform.Translate(ObjWidth * 2, 0, 0);
                isFirst = true;
            }
            TotalMoveLength = 0;
        }

        // At STAGE_UNIT the first child is swapped to BgObjects[1] once. It is placed half that
        // sprite's width left of the camera x at its initial y, then nudged by ObjWidth/4 and
        // -3.5.
        if (Stage.GetStageNum() == Stage.STAGE_UNIT)
        {
            if (FirstObj.GetComponent<SpriteRenderer>().sprite != BgObjects[1])
            {
                Vector3 temploc = CurrentCamPos;
                temploc.x -= BgObjects[1].bounds.size.x / 2;
                temploc.y = this.InitialObj1Pos.y;
                temploc.z = 0;
                FirstObj.GetComponent<SpriteRenderer>().sprite = BgObjects[1];
                FirstObj.transform.localPosition = temploc;
                FirstObj.transform.Translate(ObjWidth / 4, -3.5f, 0);
                
            }
            
        }
        else if ((Stage.GetStageNum() - Stage.STAGE_UNIT) % Stage.STAGE_UNIT == 0 && Stage.GetStageNum() >= Stage.STAGE_UNIT*2)
        {

            if (CanSpawnPanel)
            {
                TotalMoveLength = 0;
                isFirst = true;
                
                float DiffPos = 0;
                // The trim applied to the new panel's offset is 0.3 at 2×STAGE_UNIT and 0.8 from
                // 3×STAGE_UNIT on.
                if (Stage.GetStageNum() == Stage.STAGE_UNIT * 2)
                {
                    DiffPos = 0.3f; // Variable for bug fix
                }
                else if (Stage.GetStageNum() >= Stage.STAGE_UNIT * 3)
                {
                    DiffPos = 0.8f;
                }
   
                float imageSize = CurrentBgSprite.GetComponent<Switcher>().GetFullImageSize() - DiffPos;

                Vector3 newOriginPos = CurrentBgSprite.transform.position;
                // The new panel starts at the current x plus the current full width minus the
                // trim. It is then shifted right by half its own width. For example, x = 0, width
                // 40 and trim 0.3 give 39.7, plus 20 gives 59.7.
                newOriginPos.x += imageSize;


                PastBgSprite = CurrentBgSprite;

                // On spawn stages GetBgPrefab returns BgSpritePrefabs[1] at 2×STAGE_UNIT and
                // BgSpritePrefabs[2] later.
                CurrentBgSprite = Instantiate(GetBgPrefab(), newOriginPos, Quaternion.identity) as GameObject;
                CurrentBgSprite.transform.parent = GameObject.Find("Display").transform;
                
                DiffPos = CurrentBgSprite.GetComponent<Switcher>().GetFullImageSize()/2;
                
                CurrentBgSprite.transform.Translate(DiffPos , 0, 0);
                // MainCamera finds both panels by these names.
                CurrentBgSprite.name = "CurrentBgSprite";
                PastBgSprite.name = "PastBgSprite";

                CanSpawnPanel = false;
                SpriteChangeFlg = true;
            }

        }
        else
        {
            CanSpawnPanel = true;
        }

        // On every frame of a spawn stage both children slide 1 unit left.
        if ((Stage.GetStageNum() - Stage.STAGE_UNIT) % Stage.STAGE_UNIT == 0 && Stage.GetStageNum() >= Stage.STAGE_UNIT * 2)
        {
            FirstObj.transform.Translate(-1, 0, 0);
            SecondObj.transform.Translate(-1, 0, 0);
            
        }

        // On the stage right after a spawn, the second child is blanked. The first child becomes
        // BgObjects[3] the first time, placed 25 right and 17 below the camera. On later swaps it
        // becomes BgObjects[4], placed 28 right and 20 below.
        if ((Stage.GetStageNum() - Stage.STAGE_UNIT) % Stage.STAGE_UNIT == 1 && Stage.GetStageNum() >= Stage.STAGE_UNIT * 2 && SpriteChangeFlg)
        {
            


            SecondObj.GetComponent<SpriteRenderer>().sprite = null;

            if (FirstObj.GetComponent<SpriteRenderer>().sprite != BgObjects[3] && FirstObj.GetComponent<SpriteRenderer>().sprite != BgObjects[4])
            {
                FirstObj.GetComponent<SpriteRenderer>().sprite = BgObjects[3];
               
                FirstObj.transform.position = new Vector3(MainCamera.transform.position.x + 25, MainCamera.transform.position.y - 17, 0);
                SecondObj.transform.position = new Vector3(MainCamera.transform.position.x + 25, MainCamera.transform.position.y - 17, 0);
            }else{
                FirstObj.GetComponent<SpriteRenderer>().sprite = BgObjects[4];
                FirstObj.transform.position = new Vector3(MainCamera.transform.position.x + 28, MainCamera.transform.position.y - 20, 0);
                SecondObj.transform.position = new Vector3(MainCamera.transform.position.x + 28, MainCamera.transform.position.y - 20, 0);
            }

            
            
			SpriteChangeFlg = false;

        } 
    }

    /// <summary>
    /// Returns BgImages[1] whatever the stage number.
    /// </summary>
    private Sprite GetBgSprite()
    {
        if (Stage.GetStageNum() == Stage.STAGE_UNIT)
        {
            return BgImages[1];
        }

        return BgImages[1];
        
    }

    /// <summary>
    /// Returns null for any stage that is neither 2×STAGE_UNIT nor at least 3×STAGE_UNIT.
    /// </summary>
    private GameObject GetBgPrefab()
    {
        if (Stage.GetStageNum() == Stage.STAGE_UNIT * 2)
        {
            return BgSpritePrefabs[1];
            
        }else if(Stage.GetStageNum() >= Stage.STAGE_UNIT*3)
        {
            return BgSpritePrefabs[2];
        }

        return null;
    }

}
