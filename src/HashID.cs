/*
 * Precomputes Animator hashes for the direction parameter and the Base Layer zombie state, so
 * callers pass ints instead of strings.
 */
using UnityEngine;

public class HashID  {

    public int id_Zombie;
    public int id_Direction;


    public HashID()
    {

        id_Direction = Animator.StringToHash("direction");
        id_Zombie = Animator.StringToHash("Base Layer.zombie");
    }


}
