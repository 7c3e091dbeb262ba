// The host example: builds the scene, then reads the player's clicks, keys and time from
// standard input, one command a line, and prints what is on screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Escena.Construir();
Engine.Step(0);
Mostrar();
string linea;
while (!Engine.hasQuit && (linea = Console.ReadLine()) != null)
{
	string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (partes.Length == 0)
		continue;
	if (partes[0] == "wait" && partes.Length == 2 && double.TryParse(partes[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double segundos))
		Escena.Esperar(segundos);
	else if (partes[0] == "key" && partes.Length == 2 && Enum.TryParse(partes[1], out KeyCode tecla))
		Escena.Tecla(tecla);
	else if (Pulsar(partes[0], partes.Skip(1).ToArray()))
		Engine.Step(0);
	else
	{
		Console.WriteLine("Comando desconocido: " + linea);
		continue;
	}
	Mostrar();
}
if (Engine.hasQuit)
	Console.WriteLine("Application.Quit");

// A button's click: the public method of that name on the scene's component that has it.
static bool Pulsar(string nombre, string[] argumentos)
{
	foreach (MonoBehaviour componente in Engine.AllObjects().SelectMany(o => o.GetComponents<MonoBehaviour>()))
	{
		MethodInfo metodo = componente.GetType().GetMethod(nombre, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (metodo == null || metodo.GetParameters().Length != argumentos.Length)
			continue;
		try
		{
			object[] valores = metodo.GetParameters().Select((p, i) => Convert.ChangeType(argumentos[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			metodo.Invoke(componente, valores);
			return true;
		}
		catch (FormatException)
		{
			return false;
		}
	}
	return false;
}

// The active objects as an indented tree with their local positions, texts and sprites.
static void Mostrar()
{
	Console.WriteLine("---");
	foreach (GameObject raiz in Engine.AllObjects().Where(o => o.transform.parent == null))
		MostrarObjeto(raiz.transform, "");
}

static void MostrarObjeto(Transform objeto, string sangria)
{
	if (!objeto.gameObject.activeSelf)
		return;
	Vector3 p = objeto.localPosition;
	string linea = sangria + objeto.name + FormattableString.Invariant($" ({p.x}, {p.y}, {p.z})");
	Text texto = objeto.GetComponent<Text>();
	Image imagen = objeto.GetComponent<Image>();
	if (texto != null)
		linea += " \"" + texto.text + "\"";
	if (imagen != null && imagen.sprite != null)
		linea += " [" + imagen.sprite.name + "]";
	Console.WriteLine(linea);
	for (int i = 0; i < objeto.childCount; i++)
		MostrarObjeto(objeto.GetChild(i), sangria + "  ");
}
