/*
 * On start, sets perdew to true on the te component attached to this object.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_test : MonoBehaviour
{
    public virtual void Start()
    {
        ((te) transform.GetComponent(typeof(te))).perdew = true;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
