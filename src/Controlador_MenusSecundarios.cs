/*
 * Handles the pause, victory and defeat menu buttons, where the int argument picks the menu (0
 * pause, 1 victory, 2 defeat): Salir returns to the main menu and sets estado to 4 so Escape there
 * quits, Continuar resumes or advances a level, and Reiniciar replays the round.
 */
using UnityEngine;

public class Controlador_MenusSecundarios : MonoBehaviour {

	//Objetos que se ocultan dependiendo de la circunstancia
	public GameObject juego;
	public GameObject menu_pausa;
	public GameObject menu_Victoria;
	public GameObject menu_Derrota;
	public GameObject menu_principal;


	public void Salir(int menu)
	{
		switch(menu)
		{
			case 0: menu_pausa.SetActive(false); break;
			case 1: menu_Victoria.SetActive(false); break;
			case 2: menu_Derrota.SetActive(false); break;
		}
		juego.SetActive(false);
		GetComponent<Controlador_Principal>().estado = 4;
		menu_principal.SetActive(true);
	}

	public void Continuar(int menu)
	{
		if(menu == 0)
		{
			menu_pausa.SetActive(false);
			juego.GetComponent<Controlador_Juego>().pausar (false);
		}
		else
		{
			menu_Victoria.SetActive(false);
			juego.SetActive(true);
			juego.GetComponent<Controlador_Juego>().siguienteNivel();
		}
	}

	public void Reiniciar(int menu)
	{
		if(menu == 0)
		{
			menu_pausa.SetActive(false);
		}
		else
		{
			menu_Derrota.SetActive(false);
		}
		juego.SetActive(true);
		juego.GetComponent<Controlador_Juego>().reiniciar ();
	}
}
