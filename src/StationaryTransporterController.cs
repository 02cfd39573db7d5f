/*
 * Fires the animator's OpenFloor trigger when an object tagged TransporterTrigger enters this
 * collider. SetMoveFalse clears the animator's Move flag when called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StationaryTransporterController : MonoBehaviour
{

    public Vector3 startPosition;

    public Animator animator;

    public void OnTriggerEnter(Collider other)
    {
        // The tag is logged for every entering collider, including ones that do not match.
        Debug.Log("Ontriggerenter: " + other.tag);
        if(other.tag == "TransporterTrigger")
        {
            animator.SetTrigger("OpenFloor");
        }
    }

    public void SetMoveFalse()
    {
        animator.SetBool("Move", false);
    }

    IEnumerator waiter()
    {
        yield return new WaitForSeconds(2);
    }
    //Wait for 2 seconds
   
}
