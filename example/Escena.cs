// The host's part: the scene as Unity's inspector would wire it, built on the stand-in of
// stubs/UnityEngine, and the frames that feed it keys and time. Used by Program and the tests.
using UnityEngine;
using UnityEngine.UI;

public class Escena
{
	/// <summary>
	/// Seconds per frame in Esperar. 0.125 is exact in binary, so eight frames add up to exactly
	/// one second with no rounding drift.
	/// </summary>
	public const float Fotograma = 0.125f;

	public GameObject MenuPrincipal, Creditos, Ayuda, Juego, MenuPausa, MenuVictoria, MenuDerrota, EscenaFinal;
	public Controlador_Principal Principal;
	public Controlador_MenusSecundarios Menus;
	public Controlador_Juego ControladorJuego;

	/// <summary>
	/// Call Engine.Step once after building, because Start runs only in the first frame in which a
	/// controller is active. MenuPrincipal is the only panel left active; the other seven begin
	/// hidden.
	/// </summary>
	public static Escena Construir()
	{
		// Clears the objects, coroutines, keys and clock of any earlier build. Without it, each
		// later Construir, as in every test, would also run the old scene's controllers.
		Engine.Reset();
		Escena escena = new Escena();
		// The camera starts at z = -10, and the tests check that it is back there after a round.
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

		GameObject controladores = new GameObject("Controladores");
		escena.MenuPrincipal = new GameObject("MenuPrincipal");
		escena.Creditos = Oculto("Creditos");
		escena.Ayuda = Oculto("Ayuda");
		escena.Juego = Oculto("Juego");
		escena.MenuPausa = Oculto("MenuPausa");
		escena.MenuVictoria = Oculto("MenuVictoria");
		escena.MenuDerrota = Oculto("MenuDerrota");
		escena.EscenaFinal = Oculto("EscenaFinal");

		// Both menu controllers share the Controladores object, so Program's Pulsar finds their
		// public methods among that object's components.
		Controlador_Principal principal = escena.Principal = controladores.AddComponent<Controlador_Principal>();
		principal.MenuPrincipal = escena.MenuPrincipal;
		principal.Creditos = escena.Creditos;
		principal.Ayuda = escena.Ayuda;
		principal.Juego = escena.Juego;
		principal.Pausa = escena.MenuPausa;

		Controlador_MenusSecundarios menus = escena.Menus = controladores.AddComponent<Controlador_MenusSecundarios>();
		menus.juego = escena.Juego;
		menus.menu_pausa = escena.MenuPausa;
		menus.menu_Victoria = escena.MenuVictoria;
		menus.menu_Derrota = escena.MenuDerrota;
		menus.menu_principal = escena.MenuPrincipal;

		// Controlador_Juego sits on Juego itself, so it gets Start and Update only while Juego is
		// active, and its coroutines are stopped when Juego is set inactive.
		Controlador_Juego juego = escena.ControladorJuego = escena.Juego.AddComponent<Controlador_Juego>();
		// Round length in seconds, which the tests see first as "Tiempo: 30 seg".
		juego.maxTime = 30;
		juego.txtTimer = Hijo("Timer", escena.Juego).AddComponent<Text>();
		juego.contenedorBrazo = Hijo("ContenedorBrazo", escena.Juego).AddComponent<Image>();
		juego.contenedorPierna = Hijo("ContenedorPierna", escena.Juego).AddComponent<Image>();
		juego.contenedorTorso = Hijo("ContenedorTorso", escena.Juego).AddComponent<Image>();
		juego.escenaFinal = escena.EscenaFinal;
		juego.menuVictoria = escena.MenuVictoria;
		juego.menuDerrota = escena.MenuDerrota;
		juego.menuPausa = escena.MenuPausa;

		// Each template is a hidden root whose children carry the part names. The tests read the
		// cloned parts as children of creadorEsclavos, such as "torso_skinny(Clone)".
		juego.creadorEsclavos = Hijo("CreadorEsclavos", escena.Juego);
		juego.creadorEsclavos.AddComponent<BoxCollider>();
		Controlador_Cuerpo cuerpo = juego.creadorEsclavos.AddComponent<Controlador_Cuerpo>();
		cuerpo.Plantilla_Cuerpo_Medio = Plantilla("Plantilla_Cuerpo_Medio", "arm_medium_right", "arm_medium_left", "leg_medium_right", "torso_medium");
		cuerpo.Plantilla_Cuerpo_Fuerte = Plantilla("Plantilla_Cuerpo_Fuerte", "arm_buffed_right", "arm_buffed_left", "leg_buffed_right", "torso_buffed");
		cuerpo.Plantilla_Cuerpo_Escualido = Plantilla("Plantilla_Cuerpo_Escualido", "arm_skinny_right", "arm_skinny_left", "leg_skinny_right", "leg_skinny_left", "torso_skinny");

		// The fat character waits 4 units up with gravity off; the tests see gravity turned on
		// when play starts.
		juego.gordo = Hijo("Gordo", escena.Juego);
		juego.gordo.transform.localPosition = new Vector3(0, 4, 0);
		juego.gordo.AddComponent<Rigidbody>().useGravity = false;

		// A root of its own, given the Juego object rather than its controller.
		new GameObject("Resistencias").AddComponent<ControladorResistencias>().Controlador_Principal = escena.Juego;
		return escena;
	}

	/// <summary>
	/// Hidden from creation, so Engine.Step gives its components neither Start nor Update until
	/// something activates it.
	/// </summary>
	static GameObject Oculto(string nombre)
	{
		GameObject objeto = new GameObject(nombre);
		objeto.SetActive(false);
		return objeto;
	}

	/// <summary>
	/// SetParent keeps the world position. Each object here is made at the origin under a parent at
	/// the origin, so its local position stays zero.
	/// </summary>
	static GameObject Hijo(string nombre, GameObject padre)
	{
		GameObject objeto = new GameObject(nombre);
		objeto.transform.SetParent(padre.transform);
		return objeto;
	}

	/// <summary>
	/// A hidden root with one empty child per name. For example, Plantilla_Cuerpo_Medio gets four
	/// children: two arms, a right leg and a torso.
	/// </summary>
	static GameObject Plantilla(string nombre, params string[] partes)
	{
		GameObject plantilla = Oculto(nombre);
		foreach (string parte in partes)
			Hijo(parte, plantilla);
		return plantilla;
	}

	// The key goes down in one frame and up in the next.
	public static void Tecla(KeyCode tecla)
	{
		// Both frames have zero delta, so a key press takes no game time. Step clears both key
		// sets, so GetKeyDown is true only in the first frame and GetKeyUp only in the second.
		Engine.KeyDown(tecla);
		Engine.Step(0);
		Engine.KeyUp(tecla);
		Engine.Step(0);
	}

	public static void Esperar(double segundos)
	{
		// Rounds up to whole frames: 1 second is 8 frames, and 0.2 is two frames, or 0.25 seconds
		// of game time. It stops early once Application.Quit has been called.
		for (double pasado = 0; pasado < segundos && !Engine.hasQuit; pasado += Fotograma)
			Engine.Step(Fotograma);
	}
}
