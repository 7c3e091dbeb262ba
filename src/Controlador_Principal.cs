using UnityEngine;

public class Controlador_Principal : MonoBehaviour {

	public GameObject MenuPrincipal = null;
	public GameObject Creditos = null;
	public GameObject Ayuda = null;
	public GameObject Juego = null;
	public GameObject Pausa = null;

	//Controla en que parte del programa se esta, para asi poder devolverse a atras.
	public int estado = 4;


	void Update()
	{
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			atras();
		}
	}

	#region Menu Principal
	//Entra en el juego.
	public void empezarJuego()
	{
		MenuPrincipal.SetActive(false);
		Juego.SetActive(true);
		estado = 1;
	}

	//Entra en la ventana de Creditos
	public void activarCreditos()
	{
		MenuPrincipal.SetActive(false);
		Creditos.SetActive(true);
		estado = 2;
	}

	//Entra en la ventana de ayuda
	public void activarAyuda()
	{
		MenuPrincipal.SetActive(false);
		Ayuda.SetActive(true);
		estado = 3;
	}
	
	//Vuelve al menu principal o, desde el menu principal, sale del juego.
	public void atras()
	{
		switch(estado)
		{
			case 1:
				Juego.SetActive(false);
				MenuPrincipal.SetActive(true);
				estado = 4;
				break;
			case 2:
				Creditos.SetActive(false);
				MenuPrincipal.SetActive(true);
				estado = 4;
				break;
			case 3:
				Ayuda.SetActive(false);
				MenuPrincipal.SetActive(true);
				estado = 4;
				break;
			case 4:
				Application.Quit();
				break;
		}

	}
	#endregion
}
