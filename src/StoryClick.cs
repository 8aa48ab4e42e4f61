/*
 * Runs a title screen that either loads the main menu scene or first plays a timed text story.
 * Update polls input each frame: the start button or Space goes straight to the menu, while the A
 * button or key starts the AddText coroutine. AddText writes lines into three Text fields, waits
 * between them through br, and loads the menu itself when the story ends; pressing start during
 * the story still skips ahead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryClick : MonoBehaviour
{

    [SerializeField]
    private Text _text;
    [SerializeField]
    private Text upperText;

    [SerializeField]
    private Text middleText;

    [SerializeField]
    private Text lowerText;

    [SerializeField]
    private Text startGameText;

    /// <summary>
    /// A second A press while the story runs is ignored, so only one AddText coroutine is started.
    /// </summary>
    private bool storyStarted = false;
        private bool hasMusicStarted = false;

    /// <summary>
    /// Only flips hasMusicStarted on its first call; later calls from skipStory or the story return
    /// at once.
    /// </summary>
    private void onStartMusic() {
        if (hasMusicStarted) return;

        hasMusicStarted = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        clearTexts();
        mid("Press Start/Space to... start the game.");
        bot("Or press A to get acquainted with the background story.\nBe careful, the story takes about five minutes.");
    }

    // Update is called once per frame
    float ct = 0;
    /// <summary>
    /// readingTime is the base pause in seconds that story lines scale, e.g. readingTime * 3 holds
    /// a line for 4.5 s; ct above accumulates every wait handed out by br.
    /// </summary>
    float readingTime = 1.5f;
    void Update() 
    {
        // Skip is checked first, so pressing start and A in the same frame goes to the menu
        // without starting the story.
        if ((Input.GetButton("joystickbutton7")) || Input.GetKeyDown(KeyCode.Space)) {
            skipStory();
        } else if ((Input.GetButton("joystickbutton0")) || Input.GetKeyDown(KeyCode.A)) {
            if (!storyStarted) {
                storyStarted = true;
                StartCoroutine(AddText());
            }
        }
    }

    /// <summary>
    /// Adds the wait to ct before returning it, so the yields in AddText keep a running total of
    /// scripted time.
    /// </summary>
    WaitForSeconds br(float time) {
        ct += time;
        return new WaitForSeconds(time);
    }

    void clearTexts() {
        upperText.text = string.Empty;
        middleText.text = string.Empty;
        lowerText.text = string.Empty;
    }
    void up(string txt){
        upperText.text = txt;
    }
    void mid(string txt){
        middleText.text = txt;
    }
    void bot(string txt){
        lowerText.text = txt;
    }

    /// <summary>
    /// Used both by the skip input and at the end of AddText, so both routes leave through the same
    /// scene load.
    /// </summary>
    void skipStory(){
        onStartMusic ();
        SceneManager.LoadScene ("Scenes/MainMenu");
    }
    /// <summary>
    /// Each line is shown with up, mid or bot and held with br; clearTexts between blocks empties
    /// all three fields, so each block starts from blank text.
    /// </summary>
    IEnumerator AddText() {
        clearTexts();
        up("A story about how things are here...");
        yield return br(readingTime * 2.0f);
        mid("...as they are.");

        yield return br(readingTime * 3);
        clearTexts();
        yield return br(1);
        up("So.");			yield return br(2);
        
        clearTexts();
        yield return br(1);
        string start_at_beginning = "Let's start at the beginning, shall we?";
        int how_many_ns = 15;
        up(start_at_beginning); 
        yield return br(readingTime * 1);
        // Index 24 falls between the two n's of "beginning", so each pass adds one n there; 15
        // passes at 0.07 s stretch it to 17 n's in about 1.05 s.
        for (int i = 0; i < how_many_ns; i++){
           start_at_beginning = start_at_beginning.Insert(24, "n");
           up(start_at_beginning); yield return br(0.07f);
        }
        clearTexts();
        yield return br(2.5f);
    
        up("Sit tight, and enjoy this spectacle of stupidity"); 
        mid("these two building companies have displayed.");
        yield return br(readingTime * 4);
        clearTexts();
        yield return br(2);
        up("Let's go!");            yield return br(readingTime * 2.5f);
        clearTexts();

        // Reached after the intro lines; if the player skips earlier, skipStory makes this first
        // call instead.
        onStartMusic ();
        yield return br(2);
        
        up("Not that long ago, two building companies...");
        yield return br(readingTime * 3);
        mid("... let's call them for simplicity's sake A and B...");
        yield return br(readingTime * 3);
        clearTexts();

        yield return br(0.5f);
        up("I don't want to be creative today. Yuo wlil get consuuumed");
        mid("by these brain-dead names.");
        yield return br(readingTime * 3);
        clearTexts();
        yield return br(1);
        up("...had a legal dispute over some valuable and profitable plot of land.");
        yield return br(readingTime * 3);
        clearTexts();
        

        yield return br(1);
        up("(The story's not getting any more personal or ... detailed here.   ");
        yield return br(readingTime * 2.8f);
        mid("If you want something more intriguing,"); yield return br(readingTime * 2.8f);
        bot("go read someone else's shit.)");
        yield return br(readingTime * 4);
        bot("go read someone else's shit. Maybe a book?)");
        yield return br(readingTime * 2);

        clearTexts();
        yield return br(1);
        up("After a long, draining time in court...");
        yield return br(readingTime * 2);
        mid("(for reasons, which we - as usual - do not give a jackshit about)...");
        yield return br(readingTime * 3);
        
        clearTexts();
        yield return br(1);
        up("...the two companies settled on a... rather peculiar agreement.");
        yield return br(readingTime*3);
        clearTexts();
        yield return br(2);
        up("The agreement was as follows:");
        yield return br(readingTime*3);
        clearTexts();
        yield return br(2);
        
        up("The company who erects the tallest, stablest building"); yield return br(readingTime * 3);
        mid("on this plot by next year"); yield return br(readingTime * 3);
        // The bottom line is enlarged to 24 for this sentence only and reset to 18 before the next
        // block.
        lowerText.fontSize = 24;
        bot("will take ownership of the plot..."); yield return br(readingTime * 3);
        lowerText.fontSize = 18;
        clearTexts();
        yield return br(2);

        up("...including the other company's skyscraper."); 
        yield return br(readingTime * 3);
        clearTexts();
        yield return br(2);

        up("No stacking of crude wooden sticks on top of each other.");
        yield return br(readingTime * 3);
        clearTexts();
        yield return br(2);
        
        up("By next years time, the two companies...");
        yield return br(readingTime * 3);
        mid("...have worked themselves into a stalemate,...");
        yield return br(readingTime * 3);
        clearTexts();
        yield return br(2);

        up("...no one being able to topple the other.");
        yield return br(readingTime * 3);
        clearTexts();
        yield return br(2);

        up("So they are sending out you, my dear...");
        yield return br(readingTime * 3);
        mid("... to ... \"meddle\" a bit ... in the other company's business.");
        yield return br(readingTime * 3);
        lowerText.fontSize = 24;
        bot("... to fight for your glorious construction company...");
        yield return br(readingTime * 3);
        lowerText.fontSize = 18;
        clearTexts(); yield return br(1);
        mid("for the bestest company in the world.");
        yield return br(readingTime * 5);
        skipStory ();
    }
}
