/*
 * A statement shown to the player and whether it is true.
 */
using UnityEngine;

[System.Serializable]
public class Question 
{


 [TextArea(3,10)]
public string fact;
public bool esverdad;


}
