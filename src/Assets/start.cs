/*
 * Main menu: Start wires one button to load the "intro" scene and the other to quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class start : MonoBehaviour
{

    public Button begin;
    public Button exit;




    private void Start(){
        begin.onClick.AddListener(changeScene);
        exit.onClick.AddListener(cerrar);
    
      


}

public void changeScene(){

    SceneManager.LoadScene("intro");

}


public void cerrar(){

    Application.Quit();
}

}
