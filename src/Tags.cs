/*
 * Groups tag strings as instance fields, so a caller must create an instance to read them.
 */
using UnityEngine;

public class Tags {

    public string player = "Player";
    public string AI = "AI";
    public string Bonus = "Bonus";
    public string bullet = "bullet";
    public string zombie = "zombie";
    public string damage = "damage";
}
