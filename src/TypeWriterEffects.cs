using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeWriterEffects : MonoBehaviour
{
    public AudioSource efxSource;            //Drag a reference to the audio source which will play the sound effects.
    public AudioClip typeSound1;              //One of the two audio clips to play when the typewriter text is typing. 
    public AudioClip typeSound2;              //One of the two audio clips to play when the typewriter text is typing.

    public string[] message;
    public Text textComp;
    public float letterPause = 0.2f;
    public bool SoundPlay = true;
    public float lowPitchRange = .95f;              //The lowest a sound effect will be randomly pitched.
    public float highPitchRange = 1.05f;            //The highest a sound effect will be randomly pitched.

    private bool isWriting = true;

    // Start is called before the first frame update
    void Start()
    {
        // Level is 1-based, so message needs one entry per level, with entry 0 for level 1.
        CallTyprWriter(textComp, message[Preferences.Instance.Level - 1]);
    }

    public void RandomizeSE(params AudioClip[] clips)
        {
            // The integer Random.Range excludes its upper bound, so the index always falls inside
            // clips.
            int randomIndex = Random.Range(0, clips.Length);                //Choose a random index between zero and the length of the passed in array of clips.
            float randomPitch = Random.Range(lowPitchRange, highPitchRange);        //Choose a random pitch to play back our clip at between our high and low pitch ranges.
            // The pitch stays set on the shared source and also applies to anything else it plays.
            efxSource.pitch = randomPitch;                                      //Set the pitch of the audio source to the randomly chosen pitch.
            efxSource.PlayOneShot(clips[randomIndex]);
        }

    public void CallTyprWriter(Text WritablText, string Messagetext)
    {
        StartCoroutine(TypeText(WritablText, Messagetext));
    }

    IEnumerator TypeText(Text WritablText, string Messagetext)
    {
        // Cleared first so a rerun never appends to the old text.
        WritablText.text = string.Empty;
        if (isWriting == true)
        {
            foreach (char letter in Messagetext.ToCharArray())
            {
                // The full text takes letters × letterPause to appear, e.g. 40 × 0.2 = 8 s.
                WritablText.text += letter;


                // Sound plays only when both clips are assigned and SoundPlay is on.
                if (typeSound1 && typeSound2 && SoundPlay == true)        //If we have two typing sounds, play one of them at random.
                {
                    RandomizeSE(typeSound1, typeSound2);
                }
                
                // This uses scaled time, so typing stops while Time.timeScale is 0.
                yield return new WaitForSeconds(letterPause);
            }
        }
        StopCoroutine(TypeText(WritablText, Messagetext));
    }

    public void Skip(Text WritablText, string Messagetext)
    {
        if (isWriting == true)
        {
            // This stops every coroutine on this component, including the typing, before the full
            // message is shown.
            StopAllCoroutines();
            WritablText.text = string.Empty;
            WritablText.text = Messagetext.ToString();
        }
    }


}
