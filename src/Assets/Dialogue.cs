/*
 * Serializable speaker name and lines that DialogueManager queues and shows one per advance.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    public string name;

    [TextArea(3,10)]
    public string[] sentences;


 


}
