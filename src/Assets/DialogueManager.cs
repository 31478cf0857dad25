/*
 * Shows dialogue lines one at a time in a single UI Text. A DialogueTrigger fills the queue
 * through StartDialogue. Each mouse click dequeues the next line with a sound, and one extra
 * advance happens automatically three seconds after load. Update also watches the displayed text
 * itself: one particular line stops the character animation, and the line "..." hides the panels
 * and starts a sequence that sets the pantallaNegra animator flag and loads the "dead" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogueManager : MonoBehaviour
{

    public Text nameText;

    public Animator character;

   

    public Animator pantallaNegra;


     public AudioSource siguientepregunta;

    public GameObject panels;
    private Queue<string> sentences;

    /// <summary>
    /// Seconds until the single automatic advance; counted down only while istriggered is true.
    /// </summary>
    float timeLeft = 3.0f;

    public bool istriggered=true;

    // Awake is called before any Start
    void Awake()
    {
        sentences = new Queue<string>();

        Cursor.visible=false;
    
    }

    // Update is called once per frame
    void Update()
    {

        if(Input.GetMouseButtonDown(0)){

             DisplayNextSentence();
        }


             if(istriggered){

            timeLeft -= Time.deltaTime;
            if (timeLeft < 0)
            {
                DisplayNextSentence();
             
                istriggered=false;
            }
        }
        if(nameText.text=="-Well, don't let your food spoil."){
            character.SetBool("animacion", false);

        }
        if(nameText.text=="..."){
            panels.SetActive(false);

            character.SetBool("animacion", true);
            StartCoroutine(siguienteScene());

        }


    }

    public void StartDialogue(Dialogue dialogue){

        sentences.Clear();

        foreach (string sentence in dialogue.sentences)
        {

            sentences.Enqueue(sentence);
        }

    }

    public void DisplayNextSentence()
    {
        // An empty queue is ignored: the text stays the same and no sound plays.
        if (sentences.Count == 0)
        {

         
            
            return;
        }


        string sentence = sentences.Dequeue();
        // Stops any earlier TypeSentence so two lines never write the text at once.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));

        siguientepregunta.Play();
    }



 IEnumerator TypeSentence(string sentence)
    {
        nameText.text = sentence;
        yield return null;
    }





      IEnumerator siguienteScene()
    {
        yield return new WaitForSeconds(5f);
        pantallaNegra.SetBool("pantallaNegra", false);

        yield return new WaitForSeconds(1f);

   SceneManager.LoadScene("dead");
    }

  
}
