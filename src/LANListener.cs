/*
 * Listens for LAN discovery broadcasts and joins the first host heard, then removes itself so
 * later broadcasts are ignored.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
 
public class LANListener : NetworkDiscovery { 
    public void Start () {
        Initialize();
        StartAsClient ();
    }
 
    public override void OnReceivedBroadcast (string fromAddress, string data) {
        NetworkManager.singleton.networkAddress = fromAddress;
        int port = 7777; 
        // The port comes from the text after the last colon, so data ending in ":7777" gives 7777.
        String portString = data.Substring (data.LastIndexOf (":") + 1);
        int.TryParse (portString, out port);
        NetworkManager.singleton.networkPort = port;
        NetworkManager.singleton.StartClient ();
        Destroy (this);
    }
}
