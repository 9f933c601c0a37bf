/*
 * Records the transform of the last collider to enter this trigger and clears it when any collider
 * leaves.
 */
using System;

[Serializable]
public class sc_trigger : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform collision;

    public virtual void OnTriggerEnter(UnityEngine.Collider _collision)
    {
        if (_collision != null)
        {
            collision = _collision.transform;
        }
    }

    public virtual void OnTriggerExit(UnityEngine.Collider _collision)
    {
        // This clears on any exit, even while another collider is still inside.
        collision = null;
    }

    public virtual void Main()
    {
    }
}
