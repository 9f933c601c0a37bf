/*
 * A MonoBehaviour holding the transform arrays man_ob, car_ob, boat_ob and car_shop, plus ClassMan
 * and ClassVehicleDoor arrays; its constructor and Start do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_info : MonoBehaviour
{
    public Transform[] man_ob;
    public Transform[] car_ob;
    public Transform[] boat_ob;
    public Transform[] car_shop;
    public ClassMan[] man;
    public ClassVehicleDoor[] vehicle_door;

    public sc_info()
    {
    }

    public virtual void Start()
    {
    }
}
