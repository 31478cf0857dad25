/*
 * On Start, hands its serialized dialogue to the scene's DialogueManager, filling its sentence
 * queue.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    public Dialogue dialogue;

    void Start(){


 TriggerDialogue();

    }

    public void TriggerDialogue(){

        FindObjectOfType<DialogueManager>().StartDialogue(dialogue);

    }

   
}
