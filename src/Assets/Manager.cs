/*
 * Runs a true-or-false game: facts are shown one at a time, and Yes or No claims each one is true
 * or false. A right answer advances to the next fact. A wrong one hides the question UI, starts an
 * 11-second countdown and spawns 13 CorazonEnemy hearts, which clicks destroy through
 * EliminarCorazon. If any heart survives the countdown, the character animation changes and "dead"
 * loads. A fact reading "..." opens the end canvas, where kill or forgive picks the ending before
 * "menu" loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class Manager : MonoBehaviour
{
    public Camera camara;
    public GameObject corazon;

    public Text txtcontador;
    public Animator textcontador;

    public Animator filtro;

 

    public Canvas canvas;
    public Canvas end;

    private bool trigger = true;

    public Button yesButton;
    public Button noButton;

    public AudioSource siguientepregunta;
    public AudioSource girlTrigger;
    public AudioSource sangresonido;
    public AudioSource musicaEnd;


     public Button killButton;
    public Button forgiveButton;

    public Image panelDialog;
    public Image Liar;

   

 


    

   

         public ParticleSystem blood;
    public Question[] questions;


    public Animator character;



    public int i=0;
    /// <summary>
    /// Static, so it outlives scene reloads, and Start refills it only when it is null or empty. It
    /// holds the same Question objects as questions, so esverdad changes made in nextQuestion
    /// persist.
    /// </summary>
    private static List<Question> sinResponder;
    private Question pregunta;

    /// <summary>
    /// Delay before each advance; Start also launches one advance, so the first fact is replaced
    /// after this delay.
    /// </summary>
    [SerializeField] private float tiempoXpregunta=0.2f;

    [SerializeField] public Text factext;

    void Start()
    {

        
        
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible=true;

        yesButton.onClick.AddListener(YesOnClick);
        noButton.onClick.AddListener(NoOnClick);
        killButton.onClick.AddListener(kill);

        forgiveButton.onClick.AddListener(forgive);
    
    if(sinResponder == null || sinResponder.Count == 0){
        sinResponder = questions.ToList();
        
    
    }

     SetPregunta();

     StartCoroutine(nextQuestion());





    }







  
    void Update()
    {




// Clearing trigger makes this fire once instead of restarting final every frame.
if(trigger && pregunta.fact== "..."){

    StartCoroutine(final());
trigger=false;

}


    }

  


    private void SetPregunta(){

       // Reads one ahead of i: with i = 0 the first fact shown is element 1, and after the first
       // advance (i = 1) it is element 2.
       pregunta = sinResponder[i + 1];



    factext.text = pregunta.fact;


    }


       IEnumerator nextQuestion(){

        yield return new WaitForSeconds(tiempoXpregunta);

    

     


    siguientepregunta.Play();


    i++;
    SetPregunta();

     // Facts matching the text of elements 2 or 12 get a fresh coin-flip truth value each time
     // they come up; integer Random.Range(0,2) returns 0 or 1.
     string index3 = sinResponder[2].fact;
      int randomizer = Random.Range(0,2);

      

     string index13 = sinResponder[12].fact;

    if(pregunta.fact == index3 || pregunta.fact==index13){

        
         Debug.Log(randomizer);

         if(randomizer==1){

            pregunta.esverdad=true;


         }
         else{

           pregunta.esverdad=false;

         }

       

        

     }

    
}

          
       

         

        




    public void respuestaCorrecta(){
        // Yes claims the fact is true: a true fact advances, and a false one starts the countdown
        // and hearts.
        if(pregunta.esverdad){

           StartCoroutine(nextQuestion());
            }else{

           StartCoroutine(contador());
            StartCoroutine(corazonesSpawn());

            
            }


    }


public void respuestaIncorrecta(){
        if(!pregunta.esverdad ){

           StartCoroutine(nextQuestion());
            }else{

           StartCoroutine(contador());
            StartCoroutine(corazonesSpawn());

            
            }


    }

    IEnumerator ComenzarSangre(){

         // The emission module is a view onto the particle system, so enabling it two seconds
         // later starts the blood effect.
         var settings = blood.emission;
           

            yield return new WaitForSeconds(2);
            
            sangresonido.Play();
    settings.enabled = true;
    }

    IEnumerator corazonesSpawn(){

       

int amount=13;

while(amount>0){

    amount--;

            yield return new WaitForSeconds(0.5f);

            

        
            // Parented to the camera with worldPositionStays false, so each heart keeps the
            // prefab's local offset and follows the view. Thirteen spawns 0.5 s apart take 6.5 s,
            // inside the countdown.
            Instantiate(corazon,camara.transform,false);}

      

        
    }




 IEnumerator contador(){

        

        // Integer Random.Range excludes the maximum, giving a redcuerpo value from 1 to 5.
        int muerterandom = Random.Range(1,6);

        

        float count=11;

        textcontador.SetBool("contadorOpen", true);
        filtro.SetBool("filtro", true);

  

      

        factext.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        yesButton.gameObject.SetActive(false);
        panelDialog.gameObject.SetActive(false);

        StartCoroutine(LiarPanel());
        

        

        girlTrigger.Play();
        


       
   

       



        

        while(count>0.5f ){

            
      

            count -= Time.deltaTime;
            // F0 rounds to whole seconds, so the label counts down from 11.
            txtcontador.text =count.ToString("F0");

     

            yield return null;


        }

        GameObject[] listaCorazones = GameObject.FindGameObjectsWithTag("CorazonEnemy");


        // Survival needs no CorazonEnemy object left when time runs out; the question UI then
        // returns showing the same fact.
        if(listaCorazones.Length== 0 && count < 0.5f){

            factext.gameObject.SetActive(true);
            noButton.gameObject.SetActive(true);
            yesButton.gameObject.SetActive(true);
            panelDialog.gameObject.SetActive(true);

     
     filtro.SetBool("filtro", false);

            textcontador.SetBool("contadorOpen", false);
        
        
        
        }else{

            character.SetInteger("redcuerpo", muerterandom);
            StartCoroutine(ComenzarSangre());

            yield return new WaitForSeconds(5f);


          

                
          
        
        SceneManager.LoadScene("dead");



        }
        
        
    }







IEnumerator LiarPanel(){
  Liar.gameObject.SetActive(true);

    yield return new WaitForSeconds(0.5f);

    Liar.gameObject.SetActive(false);
}

IEnumerator final(){



     noButton.gameObject.SetActive(false);
            yesButton.gameObject.SetActive(false);

            canvas.gameObject.SetActive(false);


     yield return new WaitForSeconds(2f);

            end.gameObject.SetActive(true);

    

    
}

/// <summary>
/// Shared by both endings: hides the end canvas, then loads "menu" eleven seconds after starting.
/// </summary>
IEnumerator musicafinal(){

     yield return new WaitForSeconds(1f);
      end.gameObject.SetActive(false);

    

    yield return new WaitForSeconds(10f);
    
    SceneManager.LoadScene("menu");

    
}







void YesOnClick(){
       

        respuestaCorrecta();
        siguientepregunta.Play();
    
   


    }
    void NoOnClick(){
            respuestaIncorrecta();
    siguientepregunta.Play();

    }


void kill(){
    end.gameObject.SetActive(false);

     character.SetInteger("redcuerpo", 1);

     StartCoroutine(ComenzarSangre());

     StartCoroutine(musicafinal());
      siguientepregunta.Play();

    
}

 void forgive(){
     end.gameObject.SetActive(false);
            character.SetInteger("redcuerpo", 6);
            musicaEnd.Play();


              StartCoroutine(musicafinal());
                   siguientepregunta.Play();
 
     }


}
