/*
 * Holds an object still for a random delay, then rolls it toward x = 0; the 180° yaw at negative x
 * makes -right point toward +x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roller : MonoBehaviour
{
    private float movementSpeed;

    // Start is called before the first frame update
    void Start()
    {
        Vector3 newRot = Quaternion.identity.eulerAngles;
         if(transform.position.x<0){
            newRot.y = 180f;
         }
        transform.eulerAngles = newRot;
        
        StartCoroutine(roll());

    }

    // Update is called once per frame
    void Update()
    {
        transform.position -= transform.right * Time.deltaTime * movementSpeed;
    }

    private IEnumerator roll(){
        // Integer Range excludes 8, so the wait is 2–7 whole seconds; movementSpeed stays 0 until
        // then.
        int randomWaitingTime = Random.Range(2,8);
        yield return new WaitForSeconds(randomWaitingTime);
        movementSpeed = 2f;
    }   
}
