/*
 * Lets the player read and collect jokes from "Dis"-tagged triggers: standing in one shows a
 * prompt and, if its Discript is unsaved, the save object, and holding E opens a panel with its
 * photo and description. OnSave appends that Discript's joke to Jokes, which the boss dialogue
 * reads by count and index.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DiscripSystem : MonoBehaviour
{
    public GameObject sayEnter;
    public GameObject discriptObj;
    public Image photo;
    public TextMeshProUGUI jock;
    [SerializeField] private Discript jockDiscript;
    [SerializeField] private GameObject SaveObj;

    public List<string> Jokes;
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
    public void OnSave()
    {
        // IsSave lets each Discript add its joke at most once.
        if (!jockDiscript.IsSave)
        {
            Jokes.Add(jockDiscript.MyJock);
            jockDiscript.IsSave = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Dis")
        {
            sayEnter.SetActive(true);
            jockDiscript = collision.GetComponent<Discript>();
            if (!jockDiscript.IsSave)
            {
                SaveObj.SetActive(true);
            }
            else
            {
                SaveObj.SetActive(false);
            }
            // GetKey, not GetKeyDown, so the panel is refreshed every frame E is held.
            if (Input.GetKey(KeyCode.E))
            {

                discriptObj.SetActive(true);
                photo.sprite = jockDiscript.MyPhoto;
                jock.text = jockDiscript.MyJockDis;
            }
        }
    }



    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Dis")
        {

            sayEnter.SetActive(false);
            discriptObj.SetActive(false);
            jockDiscript = null;
        }
    }
}
