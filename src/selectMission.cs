using UnityEngine;

// Dzieci obiektu trzymają Toggle misji.
public class selectMission : MonoBehaviour
{
	public static selectMission getInstance;

	void Awake()
	{
		getInstance = this;
	}
}
