/*
 * Per-wave countdown lengths in seconds, indexed by the zero-based wave; UIManager counts down
 * from times[wave]. An index outside 0 to 9 throws IndexOutOfRangeException.
 */
using UnityEngine;

public class Mission {

    public int[] times = new int[10];

    public Mission()
    {
        times[0] = 90;
        times[1] = 120;
        times[2] = 180;
        times[3] = 210;
        times[4] = 250;
        times[5] = 200;
        times[6] = 250;
        times[7] = 250;
        times[8] = 250;
        times[9] = 250;
    }

   


}
