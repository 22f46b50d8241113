/*
 * Destroys its GameObject deadTime seconds after Awake; Update does nothing.
 */
using UnityEngine;

public class FTEM_DeadTime : MonoBehaviour
{
    public float deadTime;

    void Awake(){
        Destroy (gameObject, deadTime);
    }

    void Update(){}
}
