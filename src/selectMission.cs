using UnityEngine;

// Dzieci obiektu trzymają Toggle misji.
public class selectMission : MonoBehaviour
{
	public static selectMission getInstnace;

	void Awake()
	{
		getInstnace = this;
	}
}
