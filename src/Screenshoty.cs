/*
 * Exposes a choice of drive C, D or E in the Inspector and keeps a private disk string; it has no
 * methods.
 */
using UnityEngine;

public class Screenshoty : MonoBehaviour
{
    public enum MistoUkladani { C, D, E }
    [Header("[Num 0] Screenshot       [Num .] AA switch")]
    public MistoUkladani mistoUkladani;
    private string disk;

}
