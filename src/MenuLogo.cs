using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the menu logo for three seconds, then removes its object.
/// </summary>
public class MenuLogo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(hideLogo());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator hideLogo()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
