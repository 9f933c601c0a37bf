// Stand-in for the traffic asset's node component; the scripts only hold a reference to it.
public class TrafficSystemNode : UnityEngine.MonoBehaviour { }
