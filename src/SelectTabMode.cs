/*
 * Tags a tab object with the mode number it stands for.
 */
using UnityEngine;

public class SelectTabMode : MonoBehaviour
{
    public int idMode;
}
