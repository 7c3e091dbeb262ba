using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each job played through the scene of example/ and the stand-in's frame step. The engine is
// static, so the tests stay in one class and run one at a time.
public class JuegoTests
{
	static readonly string[] Tipos = { "Escualido", "Medio", "Fuerte" };
	/// <summary>
	/// Strength per part: rows are arms, legs and torso, and columns follow the order of Tipos. A
	/// whole body totals between 8 (1+3+4) and 18 (3+7+8).
	/// </summary>
	static readonly int[][] Fuerzas = { new[] { 1, 2, 3 }, new[] { 3, 5, 7 }, new[] { 4, 6, 8 } };

	/// <summary>
	/// The frame before the click runs Start on every active controller, so the start button meets
	/// an initialised scene.
	/// </summary>
	static Escena Empezar()
	{
		Escena escena = Escena.Construir();
		Engine.Step(0);
		Pulsar(escena.Principal.empezarJuego);
		return escena;
	}

	static void Pulsar(Action boton)
	{
		boton();
		Engine.Step(0);
	}

	/// <summary>
	/// Fails unless the fat character has exactly one child. The weight comes from that child's
	/// name prefix: 17, 13, or else 8.
	/// </summary>
	static int Peso(Escena escena)
	{
		Transform gordo = escena.ControladorJuego.gordo.transform;
		Assert.Equal(1, gordo.childCount);
		string personaje = gordo.GetChild(0).name;
		return personaje.StartsWith("Gordo_Grande") ? 17 : personaje.StartsWith("Gordo_Medio") ? 13 : 8;
	}

	static string Timer(Escena escena) => escena.ControladorJuego.txtTimer.text;

	static string[] Vistas(Escena escena)
	{
		Controlador_Juego juego = escena.ControladorJuego;
		return new[] { juego.contenedorBrazo.sprite.name, juego.contenedorPierna.sprite.name, juego.contenedorTorso.sprite.name };
	}

	/// <summary>
	/// Sorted in ordinal order, so the result does not depend on the order in which the parts were
	/// cloned.
	/// </summary>
	static string[] Cuerpo(Escena escena)
	{
		Transform cuerpo = escena.ControladorJuego.creadorEsclavos.transform;
		return Enumerable.Range(0, cuerpo.childCount).Select(cuerpo.GetChild)
			.Select(p => FormattableString.Invariant($"{p.name} {p.localPosition.x} {p.localPosition.y} {p.localPosition.z}"))
			.OrderBy(p => p, StringComparer.Ordinal).ToArray();
	}

	// Clicks Arriba on each part until its preview shows the type wanted.
	static void Elegir(Escena escena, string brazo, string pierna, string torso)
	{
		Controlador_Juego juego = escena.ControladorJuego;
		var partes = new (Action arriba, Image vista, string tipo)[] {
			(juego.botonBrazosArriba, juego.contenedorBrazo, brazo),
			(juego.botonPiernasArriba, juego.contenedorPierna, pierna),
			(juego.botonTorsoArriba, juego.contenedorTorso, torso) };
		foreach (var parte in partes)
			while (!parte.vista.sprite.name.EndsWith(parte.tipo))
				Pulsar(parte.arriba);
	}

	// Chooses a body of that strength, where one can be built.
	static bool ElegirFuerza(Escena escena, int fuerza)
	{
		// Takes the first match in arm, leg, torso order. For 16 it stops at Escualido arm, Fuerte
		// leg and Fuerte torso (1+7+8). Totals outside 8 to 18 give false.
		for (int b = 0; b < 3; b++)
			for (int p = 0; p < 3; p++)
				for (int t = 0; t < 3; t++)
					if (Fuerzas[0][b] + Fuerzas[1][p] + Fuerzas[2][t] == fuerza)
					{
						Elegir(escena, Tipos[b], Tipos[p], Tipos[t]);
						return true;
					}
		return false;
	}

	static void Jugar(Escena escena)
	{
		Pulsar(escena.ControladorJuego.botonJugar);
		// Five seconds, or 40 frames, for the round to end in victory or defeat.
		Escena.Esperar(5);
	}

	[Fact]
	public void EmpezarJuego_IniciaLaRondaConElCuerpoEscualido()
	{
		Escena escena = Empezar();

		Assert.False(escena.MenuPrincipal.activeSelf);
		Assert.Equal("Tiempo: 30 seg", Timer(escena));
		// Called only for its check that exactly one fat character is present.
		Peso(escena);
		Assert.Equal(new[] { "Brazo_Escualido", "Pierna_Escualido", "Torso_Escualido" }, Vistas(escena));
		Assert.Equal(new[] {
			"arm_skinny_left(Clone) 1.5 0 -0.25", "arm_skinny_right(Clone) -1.5 0 -0.25",
			"leg_skinny_left(Clone) 1 -5 -0.25", "leg_skinny_right(Clone) -1 -5 -0.25",
			"torso_skinny(Clone) 0 -3 0" }, Cuerpo(escena));
	}

	[Fact]
	public void Menus_CreditosAyudaYEscapeVuelvenAtrasYDesdeElPrincipalSale()
	{
		Escena escena = Escena.Construir();
		Engine.Step(0);

		Pulsar(escena.Principal.activarCreditos);
		Assert.True(escena.Creditos.activeSelf);
		Assert.False(escena.MenuPrincipal.activeSelf);
		Pulsar(escena.Principal.atras);
		Assert.False(escena.Creditos.activeSelf);
		Pulsar(escena.Principal.activarAyuda);
		Assert.True(escena.Ayuda.activeSelf);
		// Escape on Ayuda goes back to the main menu, as atras does from Creditos, and Escape
		// during play does the same.
		Escena.Tecla(KeyCode.Escape);
		Assert.False(escena.Ayuda.activeSelf);
		Pulsar(escena.Principal.empezarJuego);
		Escena.Tecla(KeyCode.Escape);
		Assert.False(escena.Juego.activeSelf);
		Assert.True(escena.MenuPrincipal.activeSelf);
		Assert.False(Engine.hasQuit);

		// A third Escape, now with the main menu showing, quits.
		Escena.Tecla(KeyCode.Escape);
		Assert.True(Engine.hasQuit);
	}

	[Fact]
	public void ElegirParte_CambiaLaVistaYLaParteDelCuerpoYDaLaVuelta()
	{
		Escena escena = Empezar();
		Controlador_Juego juego = escena.ControladorJuego;
		// From the starting Escualido, Abajo must show Medio, then two Arriba clicks show
		// Escualido and then Fuerte. The body must keep five pieces throughout, each from the new
		// template.
		var partes = new (Action arriba, Action abajo, Image vista, string nombre, int piezas)[] {
			(juego.botonBrazosArriba, juego.botonBrazosAbajo, juego.contenedorBrazo, "arm", 2),
			(juego.botonPiernasArriba, juego.botonPiernasAbajo, juego.contenedorPierna, "leg", 2),
			(juego.botonTorsoArriba, juego.botonTorsoAbajo, juego.contenedorTorso, "torso", 1) };

		foreach (var parte in partes)
			foreach (var (boton, tipo, plantilla) in new (Action, string, string)[] {
				(parte.abajo, "Medio", "medium"), (parte.arriba, "Escualido", "skinny"), (parte.arriba, "Fuerte", "buffed") })
			{
				Pulsar(boton);
				Assert.EndsWith("_" + tipo, parte.vista.sprite.name);
				string[] piezas = Cuerpo(escena).Where(p => p.StartsWith(parte.nombre)).ToArray();
				Assert.Equal(parte.piezas, piezas.Length);
				Assert.All(piezas, p => Assert.Contains(plantilla, p));
				Assert.Equal(5, Cuerpo(escena).Length);
			}
	}

	[Fact]
	public void Jugar_GanaHastaTresDeDiferenciaYPierdeConCuatro()
	{
		Escena escena = Empezar();
		BoxCollider collider = escena.ControladorJuego.creadorEsclavos.GetComponent<BoxCollider>();
		int peso = Peso(escena);
		// Weight plus three can pass 18, or weight minus three can fall below 8; for example, 17+3
		// = 20. So the other side is tried.
		Assert.True(ElegirFuerza(escena, peso + 3) || ElegirFuerza(escena, peso - 3));

		Pulsar(escena.ControladorJuego.botonJugar);
		// While the round plays, the camera is at z = -20 and the fat character has gravity; after
		// the result, the camera is back at -10.
		Assert.Equal(-20, Camera.main.transform.position.z);
		Assert.True(escena.ControladorJuego.gordo.rigidbody.useGravity);
		Escena.Esperar(5);
		Assert.True(escena.MenuVictoria.activeSelf);
		Assert.Equal(-10, Camera.main.transform.position.z);
		// The creator's collider is still enabled after a win, but it is found disabled after the
		// loss below.
		Assert.True(collider.enabled);

		// Continuar(1) from the victory menu starts a new round with the fat character at rest, so
		// the weight is read again.
		Pulsar(() => escena.Menus.Continuar(1));
		Assert.False(escena.ControladorJuego.gordo.rigidbody.useGravity);
		peso = Peso(escena);
		Assert.True(ElegirFuerza(escena, peso + 4) || ElegirFuerza(escena, peso - 4));
		Jugar(escena);
		Assert.True(escena.MenuDerrota.activeSelf);
		Assert.False(collider.enabled);
	}

	[Fact]
	public void Timer_CuentaCadaSegundoYEnCeroPierde()
	{
		Escena escena = Empezar();

		Escena.Esperar(1);
		Assert.Equal("Tiempo: 29 seg", Timer(escena));
		// After 30 seconds in all the timer reads 0, but the round has not yet been lost.
		Escena.Esperar(29);
		Assert.Equal("Tiempo: 0 seg", Timer(escena));
		Assert.False(escena.MenuDerrota.activeSelf);
		Escena.Esperar(5);
		Assert.True(escena.MenuDerrota.activeSelf);
		Assert.Equal("Tiempo: 0 seg", Timer(escena));
	}

	[Fact]
	public void Pausar_MuestraElMenuYDetieneElTimerHastaContinuar()
	{
		Escena escena = Empezar();
		Escena.Esperar(1);

		Pulsar(() => escena.ControladorJuego.pausar(true));
		Assert.True(escena.MenuPausa.activeSelf);
		// Three paused seconds leave the timer at 29; one more second after Continuar(0) takes it
		// to 28.
		Escena.Esperar(3);
		Assert.Equal("Tiempo: 29 seg", Timer(escena));

		Pulsar(() => escena.Menus.Continuar(0));
		Assert.False(escena.MenuPausa.activeSelf);
		Escena.Esperar(1);
		Assert.Equal("Tiempo: 28 seg", Timer(escena));
	}

	[Fact]
	public void SiguienteNivel_DiezSegundosMenosYTrasElTerceroLaEscenaFinal()
	{
		Escena escena = Empezar();

		// Each won round, followed by Continuar(1), makes the next one ten seconds shorter. After
		// the third win, Juego is hidden and EscenaFinal shows.
		foreach (int segundos in new[] { 30, 20, 10 })
		{
			Assert.Equal("Tiempo: " + segundos + " seg", Timer(escena));
			Assert.True(ElegirFuerza(escena, Peso(escena)));
			Jugar(escena);
			Assert.True(escena.MenuVictoria.activeSelf);
			Pulsar(() => escena.Menus.Continuar(1));
			Assert.False(escena.MenuVictoria.activeSelf);
		}
		Assert.False(escena.Juego.activeSelf);
		Assert.True(escena.EscenaFinal.activeSelf);
	}

	[Fact]
	public void Salir_OcultaElJuegoYElMenuYEscapeLuegoSale()
	{
		Escena escena = Empezar();
		Pulsar(() => escena.ControladorJuego.pausar(true));

		// Salir(0) from the pause menu returns to the main menu, where Escape then quits.
		Pulsar(() => escena.Menus.Salir(0));
		Assert.False(escena.MenuPausa.activeSelf);
		Assert.False(escena.Juego.activeSelf);
		Assert.True(escena.MenuPrincipal.activeSelf);
		Escena.Tecla(KeyCode.Escape);
		Assert.True(Engine.hasQuit);
	}

	[Fact]
	public void Reiniciar_TrasPerderMuestraLasPartesElegidasYDejaAlGordoEnReposo()
	{
		Escena escena = Empezar();
		// An all-Medio body weighs 13 and an all-Fuerte body 18. Against 17 the gap is 4, and
		// against 13 or 8 it is at least 5, so the round is lost.
		string tipo = Peso(escena) == 17 ? "Medio" : "Fuerte";
		Elegir(escena, tipo, tipo, tipo);
		Jugar(escena);
		Assert.True(escena.MenuDerrota.activeSelf);

		// Reiniciar(2) after a loss keeps the chosen previews and resets the timer to 30.
		Pulsar(() => escena.Menus.Reiniciar(2));
		Assert.False(escena.MenuDerrota.activeSelf);
		Assert.Equal(new[] { "Brazo_" + tipo, "Pierna_" + tipo, "Torso_" + tipo }, Vistas(escena));
		Assert.Equal("Tiempo: 30 seg", Timer(escena));
		Peso(escena);
		Assert.False(escena.ControladorJuego.gordo.rigidbody.useGravity);
		Assert.True(escena.ControladorJuego.creadorEsclavos.GetComponent<BoxCollider>().enabled);
	}
}
