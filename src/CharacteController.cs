using UnityEngine;




public class CharacteController : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {




    }

    // Update is called once per frame
    void Update()
    {



    }



}
