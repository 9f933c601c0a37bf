/*
 * A MonoBehaviour with no fields, an empty constructor and no other members.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_menu : MonoBehaviour
{
    public sc_menu()
    {
    }
}
