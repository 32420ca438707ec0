/*
 * Types a story into this object's TextMesh one character at a time, choosing the text by the
 * loaded scene's name and loading the next scene when the text says so. Start picks the text and
 * starts a chain of Invoke calls on NextChar, where each call consumes one character and schedules
 * the next. Update copies the typed-so-far string to the TextMesh every frame. A few characters
 * act as markup instead of text.
 */
using UnityEngine;

public class StoryScript : MonoBehaviour {

    public string wholeStory;
    string currentStory;
    public AudioClip[] voices;
    AudioSource audioSource;
    /// <summary>
    /// Index of the next character of wholeStory for NextChar to consume; it only grows.
    /// </summary>
    int i;
	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = 0.01f;
        // A scene other than these four keeps the wholeStory set on the component.
        if (Application.loadedLevelName == "Story1")
        {
            wholeStory = "Year 2024. Because of all the scrap\nat atmosphere, 4 years have passed\nsince the sun shined last time.\nBut everything is going to change because\nof these two comrades._";
        }
        else if (Application.loadedLevelName == "Story2")
        {
            wholeStory = "-Katjuska!// Do you remember\nthe movie called\nBack to the Future?//*\n-Yes!// Do you think our Lada could\ndo the same as De Lorean, Ivan?//*\n-There is only one way\nto find out!///_";
        }
        else if (Application.loadedLevelName == "Tutorial1")
        {
            wholeStory = "Hello stranger/, my name is Ivan.//\nCan you help me\nto get all the spare parts\nI need for my lada?///\nFetch me a QuantumVodka bottle._";
        }
        else if (Application.loadedLevelName == "Lada")
        {
            wholeStory = "WTF!? Lada runs like a charm\nbut it's going to the\nwrong direction!?\nI think we are \ngoing to the P A S T!///*\nTo be continued////////*S L A V I C Space Program\n\n///Programmer & Sounds: Sam Example/\nGraphic Artist: Alex Sample///////*Thank's for playing!///////_";
        }

        


        currentStory = string.Empty;
        Invoke("NextChar", 0.05f);
	}
	
	// Update is called once per frame
	void Update () {
        GetComponent<TextMesh>().text = currentStory;
	}


    /// <summary>
    /// Markup: '.' and '?' are shown and then pause one second. '/' pauses one second without being
    /// shown, '*' clears the text and pauses one second, and '_' loads the next scene and schedules
    /// nothing more. Any other character, newlines included, is shown with a random voice clip at a
    /// random pitch, and the next one follows in 0.05 to 0.1 seconds. For example "stranger/, my"
    /// types 'r', waits a second, then types the comma.
    /// </summary>
    void NextChar()
    {
        // Past the last character nothing is rescheduled, so a text without '_' stops there and
        // stays on screen.
        if (i < wholeStory.Length)
        {
            audioSource.clip = voices[Random.Range(0, voices.Length)];
            audioSource.pitch = Random.RandomRange(0.5f, 2f);
            if (wholeStory[i] == '.' || wholeStory[i] == '?')
            {
                Invoke("NextChar", 1);
                currentStory += wholeStory[i];
            }
            else

                if (wholeStory[i] == '_')
                {
                    if (Application.loadedLevelName == "Story1")
                    {
                        Application.LoadLevel("Story2");
                    }
                    else if (Application.loadedLevelName == "Story2")
                    {
                        Application.LoadLevel("Tutorial1");
                    }
                    else if (Application.loadedLevelName == "Tutorial1")
                    {
                        Application.LoadLevel("Main");
                    }
                    else if (Application.loadedLevelName == "Lada")
                    {
                        Application.LoadLevel("Menu");
                    }
                }
                else
                {
                    if (wholeStory[i] == '/')
                    {
                        Invoke("NextChar", 1);
                    }
                    else
                    {
                        if (wholeStory[i] == '*')
                        {
                            currentStory = string.Empty;
                            Invoke("NextChar", 1);
                        }
                        else
                        {
                            currentStory += wholeStory[i];
                            audioSource.Play();
                            Invoke("NextChar", Random.Range(0.05f, 0.1f));
                        }
                    }
                }
            i++;
        }
        
    }
}
