/*
 * Runs the boss conversation as a numbered state machine: while the player stands in a "Boss"
 * trigger, Update advances MainCount on Space through Nexting, then TutorialChat reapplies the
 * text and panels for the current state. States 0 to 5 are a fixed tutorial, and 6 to 9 loop a
 * choice of jokes drawn from the DiscripSystem's saved Jokes list. Option buttons call Button,
 * which asks CheckJokes to rate the chosen label, then either advances and adds a BarSystem point
 * or shows the lose panel and freezes the player. DiscripSystem and player are looked up on this
 * same GameObject in Start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UIElements;
using TextAsset = UnityEngine.TextAsset;

public class chating : MonoBehaviour
{
    private DiscripSystem Discrip_System;
    private player Player;
    public BarSystem Bar_System;
    public TextMeshProUGUI text;
    public GameObject LosePanle;
    private bool EndTutorial;

    private bool WaitingChoses;
    public GameObject Chat;
    public GameObject PlayerChat;
    public GameObject BossChat;
    public GameObject UI;
    public GameObject space;
    public TextMeshProUGUI PlayerText;
    
    private bool InZone;
    private int TutorialCount;
    /// <summary>
    /// In this class, Nexting, Button and cases 5 and 9 of TutorialChat are the only writers.
    /// </summary>
    public int MainCount;

    public GameObject Options;
    public TextMeshProUGUI ChosesTexts1;
    public TextMeshProUGUI ChosesTexts2;
    public TextMeshProUGUI ChosesTexts3;
    public TextMeshProUGUI ChosesTexts4;

    /// <summary>
    /// Set once an option has been told and advanced; this class never clears them, so a used
    /// button does nothing afterwards.
    /// </summary>
    private bool UsedJoke1;
    private bool UsedJoke2;
    private bool UsedJoke3;
    private bool UsedJoke4;

    /// <summary>
    /// Matched with == against the option labels, so a saved joke must equal one of these exactly,
    /// spacing included, to be recognised.
    /// </summary>
    private string TextJoke2 = "Say a joke about  jar of Flies";
    private string TextJoke3 = "Say a joke about the GreatSword";
    private string TextJoke4 = "Say a joke about The Dog Bed";

    private string TheJoke;

    /// <summary>
    /// Set by CheckJokes from the label on the matching button and read by Button.
    /// </summary>
    private int typeJoke2;

    //1 == good
    //2 == bad
    private int typeJoke3;

    //1 == good
    //2 == bad
    private int typeJoke4;

    //1 == good
    //2 == bad


    private void TutorialChat()
    {
        // Called every frame, so each case keeps reapplying its text and panels until MainCount
        // changes.
        switch (MainCount)
        {
            case 0:
                text.text = ("You have to search for jokes around the castle.");
                break;
            case 1:
                text.text = ("You need to make me laugh twice, but remember if you insult me one more time you lose.");
                break;
            // WaitingChoses blocks Space in Nexting, so only an option button can leave this
            // state.
            case 2:
                space.SetActive(false);
                text.text = ("Now chose");
                Options.SetActive(true);
                ChosesTexts1.text = "Say a joke about Frogs";
                ChosesTexts2.text = "???";
                ChosesTexts3.text = "???";
                ChosesTexts4.text = "???";
                WaitingChoses = true;
                break;
            case 3:
                PlayerText.text = ("Why did the frog take the bus to work? Because his car got toad away!");
                PlayerChat.SetActive(true);
                BossChat.SetActive(false);
                break;
            case 4:
                PlayerChat.SetActive(false);
                BossChat.SetActive(true);
                text.text = ("You dare to insult me I will let it slide just this once.");
                break;
            // Lasts a single frame: the chat closes and MainCount jumps to 6, so reopening with E
            // starts at the joke choice.
            case 5:
                Chat.SetActive(false);
                EndTutorial = true;
                MainCount += 1;
                break;
            // Jokes runs every frame here, so jokes saved meanwhile appear at once, and
            // reactivating Options undoes a hide by a button press that did not advance.
            case 6:
                Jokes();
                text.text = ("Now chose");
                Options.SetActive(true);
                WaitingChoses = true;
                ChosesTexts1.text = "Say a joke about Frogs";
                break;
            case 7:
                PlayerText.text = (TheJoke);
                PlayerChat.SetActive(true);
                BossChat.SetActive(false);
                break;
            case 8:
                PlayerChat.SetActive(false);
                BossChat.SetActive(true);
                text.text = ("HAHAHAHA  you did well little one.");
                break;
            // Loops back to the choice after the boss replies; used flags and points are kept.
            case 9:
                MainCount = 6;
                break;
        }
    }
    private void Nexting()
    {
        // Update calls this before TutorialChat, so a new state shows in the same frame as the key
        // press.
        if (Input.GetKeyDown(KeyCode.Space) && WaitingChoses == false && !Options.activeSelf && Chat.activeSelf == true)
        {
            MainCount += 1;
        }
    }
    public void Button(int ButtonNum)
    {
        // Rating the label first keeps the typeJoke values read below in step with the pressed
        // button.
        CheckJokes(ButtonNum);
        switch (ButtonNum)
        {
            case 1:
                // Option 1 has no rating and never scores: at state 2 it moves the tutorial to 3,
                // and after that it is spent, including at state 6.
                if(UsedJoke1 == false)
                {
                    Options.SetActive(false);
                    WaitingChoses = false;
                    MainCount += 1;
                    UsedJoke1 = true;
                    break;
                }
                break;
            case 2:
                if (UsedJoke2 == false)
                {
                    Options.SetActive(false);
                    // With typeJoke2 still 0 (a "???" label), neither branch runs: Options hides,
                    // WaitingChoses stays true and TutorialChat shows the options again next
                    // frame.
                    if (typeJoke2 == 1)
                    {
                        WaitingChoses = false;
                        MainCount += 1;
                        UsedJoke2 = true;
                        // Two good jokes bring BarSystem's counter to 2, which makes it show the
                        // win panel.
                        Bar_System.AddPoint();
                        break;

                    }
                    else if(typeJoke2 == 2)
                    {
                        // A bad joke leaves UsedJoke2 false and WaitingChoses true; with the lose
                        // panel up, Update keeps the UI prompt hidden.
                        LosePanle.SetActive(true);
                        Player.MoveSpeed = 0;
                        break;
                    }
                }
                break;
            case 3:
                if (UsedJoke3 == false)
                {
                    Options.SetActive(false);
                    if (typeJoke3 == 1)
                    {
                        WaitingChoses = false;
                        MainCount += 1;
                        UsedJoke3 = true;
                        Bar_System.AddPoint();
                        break;

                    }
                    else if (typeJoke3 == 2)
                    {
                        LosePanle.SetActive(true);
                        Player.MoveSpeed = 0;
                        break;
                    }
                }
                break;
            case 4:
                if (UsedJoke4 == false)
                {
                    Options.SetActive(false);
                    if (typeJoke4 == 1)
                    {
                        WaitingChoses = false;
                        MainCount += 1;
                        UsedJoke4 = true;
                        Bar_System.AddPoint();
                        break;

                    }
                    else if (typeJoke4 == 2)
                    {
                        LosePanle.SetActive(true);
                        Player.MoveSpeed = 0;
                        break;
                    }
                }
                break;
        }
    }
    private void CheckJokes(int ButtonNum)
    {
        switch (ButtonNum)
        {
            case 2:
                // A label matching none of the three prompts leaves typeJoke2 and TheJoke
                // untouched; cases 3 and 4 do the same for their own field.
                if (ChosesTexts2.text == TextJoke2 || ChosesTexts2.text == TextJoke3 || ChosesTexts2.text == TextJoke4)
                {

                    // Flies and sword are rated good (1) and the dog bed bad (2); the else runs
                    // only when the label equals TextJoke4.
                    if (ChosesTexts2.text == TextJoke2)
                    {
                        typeJoke2 = 1;
                        TheJoke = "Why was the fly so good at basketball? Because it knew how to make a buzzer beater!";
                        break;
                    }
                    else if (ChosesTexts2.text == TextJoke3)
                    {
                        typeJoke2 = 1;
                        TheJoke = "Why did the sword go to school? Because it wanted to sharpen its skills!";
                        break;
                    }
                    else
                    {
                        TheJoke = "Why did the dog sit in the shade? Because he didn't want to be a hot dog!";
                        typeJoke2 = 2;
                        break;
                    }

                }
                break;
            case 3:
                if (ChosesTexts3.text == TextJoke2 || ChosesTexts3.text == TextJoke3 || ChosesTexts3.text == TextJoke4)
                {

                    if (ChosesTexts3.text == TextJoke2)
                    {
                        typeJoke3 = 1;
                        TheJoke = "Why was the fly so good at basketball? Because it knew how to make a buzzer beater!";
                        break;
                    }
                    else if (ChosesTexts3.text == TextJoke3)
                    {
                        typeJoke3 = 1;
                        TheJoke = "Why did the sword go to school? Because it wanted to sharpen its skills!";
                        break;
                    }
                    else
                    {
                        TheJoke = "Why did the dog sit in the shade? Because he didn't want to be a hot dog!";
                        typeJoke3 = 2;
                        break;
                    }

                }
                break;
            case 4:
                if (ChosesTexts4.text == TextJoke2 || ChosesTexts4.text == TextJoke3 || ChosesTexts4.text == TextJoke4)
                {

                    if (ChosesTexts4.text == TextJoke2)
                    {
                        typeJoke4 = 1;
                        TheJoke = "Why was the fly so good at basketball? Because it knew how to make a buzzer beater!";
                        break;
                    }
                    else if (ChosesTexts4.text == TextJoke3)
                    {
                        typeJoke4 = 1;
                        TheJoke = "Why did the sword go to school? Because it wanted to sharpen its skills!";
                        break;
                    }
                    else
                    {
                        TheJoke = "Why did the dog sit in the shade? Because he didn't want to be a hot dog!";
                        typeJoke4 = 2;
                        break;
                    }

                }
                break;
        }

    }
    private void Jokes()
    {
        // Fills options 2 to 4 in save order; with two saved jokes, labels 2 and 3 get them and
        // label 4 keeps its earlier text.
        if(Discrip_System.Jokes.Count == 1)
        {
            ChosesTexts2.text = Discrip_System.Jokes[0];
        }
        else if (Discrip_System.Jokes.Count == 2)
        {
            ChosesTexts2.text = Discrip_System.Jokes[0];
            ChosesTexts3.text = Discrip_System.Jokes[1];
        }
        else if (Discrip_System.Jokes.Count == 3)
        {
            ChosesTexts2.text = Discrip_System.Jokes[0];
            ChosesTexts3.text = Discrip_System.Jokes[1];
            ChosesTexts4.text = Discrip_System.Jokes[2];

        }
        else
        {
            // Reached with no saved jokes or with more than three, so all three slots show "???".
            ChosesTexts2.text = "???";
            ChosesTexts3.text = "???";
            ChosesTexts4.text = "???";
        }
   }
    private void Update()
    {
        if (InZone)
        {
            // The UI prompt shows only while the chat is closed and the lose panel is hidden.
            if (Chat.activeSelf == false && LosePanle.activeSelf == false)
            {
                UI.SetActive(true);  
            }
            else
            {
                UI.SetActive(false);
            }
            Nexting();
            TutorialChat();
            if (Input.GetKeyDown(KeyCode.E))
            {
                // E can close the chat mid-conversation; MainCount is kept, so reopening resumes
                // the same state.
                Chat.SetActive(!Chat.activeSelf);
            }
            }
        else
        {
            // Leaving the zone closes the chat every frame without resetting MainCount.
            Chat.SetActive(false);
        }
    }
    private void Start()
    {
        // Jokes and Button depend on these two components sitting on this same GameObject.
        Discrip_System = GetComponent<DiscripSystem>();
        Player = GetComponent<player>();
    }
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
            InZone = false;
            // Update no longer touches UI once InZone is false, so it is hidden here.
            UI.SetActive(false);
        }
    }
}
