/*
 * Network behaviour with no synchronized state: serialization writes nothing and reports no
 * change, and deserialization reads nothing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerGroup : NetworkBehaviour {
	private void UNetVersion() {
	}

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool wroteSyncVar = false;
        return wroteSyncVar;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
