/*
 * An empty component; the scene builder puts one on the CoolDown child of each active ability's
 * button.
 */
using UnityEngine;

public class btnCd : MonoBehaviour
{
}
