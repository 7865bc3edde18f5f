using TMPro;
using UnityEngine;

public class Talking : MonoBehaviour
{
    [SerializeField]private string[]Talk;
    [SerializeField] private int IndexText;
    [SerializeField] private TextMeshProUGUI BossTyping;
    [SerializeField] private GameObject Options;
    private bool IsUse;
    private bool EnterE;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (IsUse)
        {
            // Sets a default text each frame; the branches below overwrite it in the same frame.
            BossTyping.text = IndexText == 0 ? Talk[0] : "";

            if (Input.GetKeyDown(KeyCode.E))
            {
                // E stops advancing the index at 2, so the options panel stays open until the
                // player leaves the trigger, and opens again on E when the player comes back.
                if (IndexText != 2)
                {
                    IndexText += 1;
                }
                EnterE = true;

            }

            if (EnterE)
            {
                // Index 1 shows Talk[0] and index 3 shows Talk[2]; index 2 shows no text while the
                // options panel is up.
                BossTyping.text = IndexText == 1 ? Talk[0] : IndexText == 3 ? Talk[2] : "";
                Options.SetActive(IndexText == 2);
            }
            else
            {
                BossTyping.text = "Enter E";
                Options.SetActive(false);
            }
        }
        else
        {
            BossTyping.text = "";
        }
    }

    public void LoserLevel1()
    {

    }


    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            IsUse = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            Options.SetActive(false);
            IsUse = false;
            EnterE = false;
            // The index is reset only past 2, so leaving at 1 or 2 keeps the progress for the next
            // visit.
            if (IndexText > 2)
            {
                IndexText = 0;
            }
        }
    }
}
