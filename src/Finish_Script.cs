/*
 * Logs a loss when an "AI"-tagged collider enters this trigger and a win for "Player".
 */
using System;
using UnityEngine;

[Serializable]
public class Finish_Script : MonoBehaviour
{
 public void OnTriggerEnter(Collider other)
 {
        if(other.tag == "AI")
        Debug.Log("You Lose the Game");
        if(other.tag == "Player")
        Debug.Log("You Win the Game");
 }
}
