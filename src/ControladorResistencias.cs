/*
 * Pairs a material with a resistance value that the Inspector limits to 1–3, and caches the
 * Controlador_Juego found on an assigned object at Start, checking C, E and N key releases each
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class Resistencia
{
	public Material ReferenciaMaterial;
	[Range(1,3)]
	public int ValorResistencia = 1;
}

public class ControladorResistencias : MonoBehaviour {

	private Controlador_Juego Script_Controlador_Juego;
	public GameObject Controlador_Principal = null;

	// Use this for initialization
	void Start ()
	{
		Script_Controlador_Juego = Controlador_Principal.GetComponent<Controlador_Juego>();
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.C))
		{

		}

		if(Input.GetKeyUp(KeyCode.E))
		{

		}

		if(Input.GetKeyUp(KeyCode.N))
		{

		}
	}
}
