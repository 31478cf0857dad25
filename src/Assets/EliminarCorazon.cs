using UnityEngine;

public class EliminarCorazon : MonoBehaviour
{
   

void Update()
    {

if(Input.GetMouseButtonDown (0)){

    RaycastHit hit;
    // Only hits within 100 units of the main camera count; clicked objects tagged CorazonEnemy are
    // destroyed.
    if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100 )) {

        //Comprobamos que el hit no es nulo o damos error
        if(hit.transform.gameObject != null){

            //Si tocamos un objeto con tag corazón, lo destruimos
            if(hit.collider.tag == "CorazonEnemy"){

                Destroy(hit.transform.gameObject);
            }


        }

    }

}

    }
}
