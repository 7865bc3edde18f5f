/*
 * Runs a boss dialogue indexed by OrderOfChat: while the player is in a "Boss" trigger, E shows
 * the current line from Texts and Space steps forward through NextChat. After each step, CheckOpp
 * reads ChoeseAfter to decide whether the options panel opens, and endAfter decides whether Space
 * ends the talk instead. TextValue runs every frame to label the options, copying jokes collected
 * in DiscripSystem.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Chat : MonoBehaviour
{
    public string[] Texts;
    public string[] Choses;
    public TextMeshProUGUI[] ChosesTexts;
    /// <summary>
    /// Both arrays are read at OrderOfChat - 1: while Texts[n] shows, entry n-1 says whether
    /// options open with it and whether Space then ends the chat.
    /// </summary>
    public bool[] ChoeseAfter;
    public bool[] endAfter;
    private bool StartChating;
    public bool InZone;
    public int OrderOfChat;
    private string CurrentText;
    public TextMeshProUGUI text;
    public GameObject Options;
    public GameObject bossObj;
    public DiscripSystem DisSystem;
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            InZone = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Boss")
        {
            // OrderOfChat and StartChating are kept, so re-entering and pressing E resumes the
            // same line.
            bossObj.SetActive(false);
            Options.SetActive(false);
            InZone = false;
        }
    }
    private void ChoseChat()
    {
        // Past the last text nothing changes and CurrentText keeps its previous value.
        if (OrderOfChat < Texts.Length)
        {
            bossObj.SetActive(true);
            CurrentText = Texts[OrderOfChat];
            TextApplying();
        }
    }
    private void TextApplying()
    {
        text.text = CurrentText;
    }
    private void Update()
    {
        TextValue();
        NextChat();
        TextApplying();
        // Only at order 3 does E also run CheckOpp, so the options reopen with that line when
        // ChoeseAfter[2] is true.
        if(InZone && Input.GetKeyDown(KeyCode.E) && !Options.activeInHierarchy && OrderOfChat == 3&& InZone)
        {
             OrderOfChat = 3;
            CheckOpp();
            StartChating = true;
            ChoseChat();
        }
        else if (InZone && Input.GetKeyDown(KeyCode.E) && !Options.activeInHierarchy && InZone)
        {
            
            StartChating = true;
            ChoseChat();
        }
        
    }
    private void NextChat()
    {
        // The later branches read endAfter[OrderOfChat - 1], so they run only while OrderOfChat
        // is from 1 to endAfter.Length.
        if(Input.GetKeyDown(KeyCode.Space) && StartChating && OrderOfChat == 0 && !Options.activeInHierarchy && InZone )
        {
            OrderOfChat += 1;
            CheckOpp();
        }
        else if(Input.GetKeyDown(KeyCode.Space) && StartChating && OrderOfChat > 0 && OrderOfChat <= endAfter.Length && !endAfter[OrderOfChat -1] && !Options.activeInHierarchy && InZone)
        {
            OrderOfChat += 1;
            CheckOpp();
        }
        else if(Input.GetKeyDown(KeyCode.Space) && StartChating && OrderOfChat > 0 && OrderOfChat <= endAfter.Length && endAfter[OrderOfChat-1] && !Options.activeInHierarchy && InZone)
        {
            EndChat();
        }
    }
    private void EndChat()
    {
        StartChating = false;
        bossObj.SetActive(false);
        OrderOfChat += 1;

    }
    public void CheckOpp()
    {
        // TextValue runs before Options is activated, so labels that need an active panel are
        // filled on the next frame's call.
        if (ChoeseAfter[OrderOfChat - 1] == true)
        {
            ChoseChat();
            TextValue();
            Options.SetActive(true);
        }
        else if (ChoeseAfter[OrderOfChat - 1] == false)
        {
            
            ChoseChat();
        }
    }
    private void TextValue()
    {
        // Order 1 also reaches the else below, so with a saved joke and Options active, label 3 is
        // replaced by the first joke.
        if (OrderOfChat == 1) 
        {
            ChosesTexts[0].text = "Say a joke about Frogs";
            ChosesTexts[1].text = "???";
            ChosesTexts[2].text = "???";
            ChosesTexts[3].text= "???";
            }

    if (OrderOfChat == 3)
        {
            ChosesTexts[0].text = "Say a joke about Frogs";
            ChosesTexts[1].text = "Say a joke about Dogs";
            ChosesTexts[2].text = "Say a joke about Swords";
            ChosesTexts[3].text = "Say a joke about Flies";
        }
        else
        {
            // Each index is copied in a frame where Count equals that index plus one; Choses keeps
            // its values, so Jokes[0] copied at Count 1 is still in Choses[0] at Count 3.
            if(DisSystem.Jokes.Count == 1)
            {
                Choses[0] = DisSystem.Jokes[0];
            }
            if (DisSystem.Jokes.Count == 2)
            {
                Choses[1] = DisSystem.Jokes[1];

            }
            if (DisSystem.Jokes.Count == 3)
            {
                Choses[2] = DisSystem.Jokes[2];
            }
            // The first joke goes to label 3, the second to label 1 and the third to label 2;
            // label 0 keeps its frog prompt.
            if (Options.gameObject.activeSelf == true)
            {
                if (DisSystem.Jokes.Count == 1 )
            {
                ChosesTexts[3].text = Choses[0];
            }

            if (DisSystem.Jokes.Count == 2 )
            {
                ChosesTexts[3].text = Choses[0];
                ChosesTexts[1].text = Choses[1];

            }
            if (DisSystem.Jokes.Count == 3)
            {
                ChosesTexts[3].text = Choses[0];
                ChosesTexts[1].text = Choses[1];
                ChosesTexts[2].text = Choses[2];
            }
            } 
        }
    }
}
