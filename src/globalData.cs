using UnityEngine;

public class globalData : MonoBehaviour
{
	public static globalData dane;
	public Animator animatorGlownejPostaci;
	// wysokość, poniżej której gracz wypadł z planszy
	public float ponizejPowierzchni;
	public float hpWartosc;

	void Awake()
	{
		dane = this;
	}

	public void hpGracza(float wartosc)
	{
		hpWartosc += wartosc;
	}
}
