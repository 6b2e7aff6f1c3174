using UnityEngine;

/// <summary>
/// Waiting places beside the lots. A customer who finds a shop full or not yet built waits at
/// that lot's stopper, then comes back and tries the shop again. Every array is indexed by the
/// lot (BuildingScript.buildPos); a lot without a stopper has no transform.
/// </summary>
public class StopperManager : MonoBehaviour {

	public Transform[] stoppers;//her yerin bekleme noktası, çoğunda yok
	public int[] stopperCapacity;//aynı anda kaç müşteri bekleyebilir
	public float[] stopperWaitTimes;//her müşteri kaç saniye bekler
	int[] stopperMusteri = new int[20];//şu an bekleyenler

	public bool BinayaGir(int buildPos){
		if (stoppers [buildPos] != null && stopperMusteri [buildPos] < stopperCapacity [buildPos]) {
			stopperMusteri [buildPos]++;
			return true;
		}
		return false;
	}

	public void BinadanCik(int buildPos){
		stopperMusteri [buildPos]--;
	}

	public Vector3 BinaPosGetir(int buildPos){
		return stoppers [buildPos].position;
	}

	public float GetWaitTime(int buildPos){
		return stopperWaitTimes [buildPos];
	}
}
