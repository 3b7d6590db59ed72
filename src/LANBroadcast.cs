/*
 * On Start, advertises this game over LAN discovery and starts hosting the match.
 */
using UnityEngine;
using UnityEngine.Networking;
 
public class LANBroadcast : NetworkDiscovery {
 
    // Use this for initialization
    public void Start () {
        Initialize();
        StartAsServer ();
        NetworkManager.singleton.StartHost ();
    }
}   
