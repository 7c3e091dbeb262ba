/*
 * Builds a figure out of arm, leg and torso pieces cloned from three template bodies, keeping
 * every piece as a child of this object. AgregarParteCuerpo takes one ParteCuerpo value, first
 * destroys the existing children of the same kind of piece, then hands off to a Posicionar helper
 * that clones the matching template child or children and places them at fixed local offsets. All
 * clones are parented to PuntoCentralConstruccion, which is this same GameObject, so the removal
 * pass and the placement pass work on the same children. Controlador_Juego calls it once per part
 * when it loads a body, and again whenever a part button changes the selection.
 */
using UnityEngine;

/// <summary>
/// Members combine a kind of piece (Brazo, Pierna, Torso) with a build (Escualido, Medio, Fuerte);
/// Controlador_Juego gets a value by Enum.Parse on a sprite name, so the sprite assets must carry
/// these exact names.
/// </summary>
public enum ParteCuerpo{Brazo_Escualido, Brazo_Medio, Brazo_Fuerte, Pierna_Escualido, Pierna_Medio, Pierna_Fuerte, Torso_Escualido, Torso_Medio, Torso_Fuerte}

public class Controlador_Cuerpo : MonoBehaviour {

	/// <summary>
	/// Parent of every cloned piece; Start sets it to this GameObject.
	/// </summary>
	private GameObject PuntoCentralConstruccion;
	/// <summary>
	/// Template bodies whose named children (such as "arm_medium_right" or "torso_buffed") are
	/// cloned; if a name is not found, FindChild returns null and the following .gameObject access
	/// throws.
	/// </summary>
	public GameObject Plantilla_Cuerpo_Medio;
	public GameObject Plantilla_Cuerpo_Fuerte;
	public GameObject Plantilla_Cuerpo_Escualido;
	
	void Start ()
	{
		PuntoCentralConstruccion = gameObject;
	}

	/// <summary>
	/// Replaces one kind of piece only: swapping arms leaves the torso and legs in place.
	/// </summary>
	public void AgregarParteCuerpo(ParteCuerpo parte)
	{
		// Covers a call that arrives before this component's Start has run, for example one made
		// from another component's Start, since Unity does not fix the order in which Start
		// methods run by default.
		if(PuntoCentralConstruccion == null)
			PuntoCentralConstruccion = gameObject;

		// Every offset starts at the builder's local origin, so each piece is placed at a fixed
		// offset from this object, not relative to the other pieces.
		Vector3 posicionLocalBrazoDerecho = Vector3.zero;
		Vector3 posicionLocalBrazoIzquierdo = Vector3.zero;
		Vector3 posicionLocalTorso = Vector3.zero;
		Vector3 posicionLocalPiernaDerecho = Vector3.zero;
		Vector3 posicionLocalPiernaIzquierdo = Vector3.zero;

		switch(parte)
		{
			case ParteCuerpo.Brazo_Escualido:
			case ParteCuerpo.Brazo_Medio:
			case ParteCuerpo.Brazo_Fuerte:
				// DestroyObject defers destruction to the end of the frame, so childCount does not
				// shrink during the loop and every child is visited; the match is a case-sensitive
				// substring test, so clone names like "arm_skinny_left(Clone)" are caught.
				for (int i = 0; i < gameObject.transform.childCount; i++)
				{
					Transform hijo = gameObject.transform.GetChild(i);
					if (hijo.name.Contains("arm"))
					{
						Object.DestroyObject(hijo.gameObject);
					}
				}
				break;
			case ParteCuerpo.Torso_Escualido:
			case ParteCuerpo.Torso_Medio:
			case ParteCuerpo.Torso_Fuerte:
				for (int i = 0; i < gameObject.transform.childCount; i++)
				{
					Transform hijo = gameObject.transform.GetChild(i);
					if (hijo.name.Contains("torso"))
					{
						Object.DestroyObject(hijo.gameObject);
					}
				}
				break;
			case ParteCuerpo.Pierna_Escualido:
			case ParteCuerpo.Pierna_Medio:
			case ParteCuerpo.Pierna_Fuerte:
				for (int i = 0; i < gameObject.transform.childCount; i++)
				{
					Transform hijo = gameObject.transform.GetChild(i);
					if (hijo.name.Contains("leg"))
					{
						Object.DestroyObject(hijo.gameObject);
					}
				}
				break;
		}

		// Runs only after the removal pass, so the new clones are never among the children just
		// marked for destruction.
		switch(parte)
		{
			case ParteCuerpo.Brazo_Medio:
				PosicionarBrazoMedio(ref posicionLocalBrazoDerecho, ref posicionLocalBrazoIzquierdo);
				break;
			case ParteCuerpo.Torso_Medio:
			    posicionLocalTorso = PosicionarTorsoMedio(posicionLocalTorso);
				break;
			case ParteCuerpo.Brazo_Fuerte:
				PosicionarBrazoFuerte(ref posicionLocalBrazoDerecho, ref posicionLocalBrazoIzquierdo);
				break;
			case ParteCuerpo.Torso_Fuerte:
				posicionLocalTorso = PosicionarTorsoFuerte(posicionLocalTorso);
				break;
			case ParteCuerpo.Brazo_Escualido:
				PosicionarBrazoEscualido(ref posicionLocalBrazoDerecho, ref posicionLocalBrazoIzquierdo);
				break;
			case ParteCuerpo.Torso_Escualido:
				posicionLocalTorso = PosicionarTorsoEscualido(posicionLocalTorso);
				break;
			case ParteCuerpo.Pierna_Escualido:
				{
					PosicionarPiernaEscualido(ref posicionLocalPiernaDerecho,ref posicionLocalPiernaIzquierdo);
				}
				break;
			case ParteCuerpo.Pierna_Fuerte:
				{
					PosicionarPiernaFuerte(ref posicionLocalPiernaDerecho,ref posicionLocalPiernaIzquierdo);
				}
				break;
			case ParteCuerpo.Pierna_Medio:
				{
					PosicionarPiernaMedio(ref posicionLocalPiernaDerecho,ref posicionLocalPiernaIzquierdo);
				}
				break;
		}
	}

	/// <summary>
	/// The ref vectors arrive as zero, so the right leg lands at local (-1, -5, -0.25) and the left
	/// at (1, -5, -0.25), and the caller's variables end up holding those positions.
	/// </summary>
	private void PosicionarPiernaMedio(ref Vector3 posicionLocalPiernaDerecho, ref Vector3 posicionLocalPiernaIzquierdo)
	{
		GameObject pierna_derecha_plantilla = Plantilla_Cuerpo_Medio.transform.FindChild("leg_medium_right").gameObject;
		GameObject pierna_derecha_copia = Instantiate(pierna_derecha_plantilla) as GameObject;
		// SetParent keeps the clone's world position, so the localPosition assignment that follows
		// is what places the piece relative to the builder.
		pierna_derecha_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalPiernaDerecho.x -= 1.0f;
		posicionLocalPiernaDerecho.y -= 5f;
		posicionLocalPiernaDerecho.z -= 0.25F;
		pierna_derecha_copia.transform.localPosition = posicionLocalPiernaDerecho;

		GameObject pierna_izquierda_plantilla = Plantilla_Cuerpo_Medio.transform.FindChild("leg_medium_right").gameObject;
		GameObject pierna_izquierda_copia = Instantiate(pierna_izquierda_plantilla) as GameObject;
		pierna_izquierda_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalPiernaIzquierdo.x += 1.0f;
		posicionLocalPiernaIzquierdo.y -= 5f;
		posicionLocalPiernaIzquierdo.z -= 0.25F;
		pierna_izquierda_copia.transform.localPosition = posicionLocalPiernaIzquierdo;
	}

	/// <summary>
	/// Same offsets as the medium legs, (∓1, -5, -0.25), using the buffed template's leg.
	/// </summary>
	private void PosicionarPiernaFuerte(ref Vector3 posicionLocalPiernaDerecho, ref Vector3 posicionLocalPiernaIzquierdo)
	{
		GameObject pierna_derecha_plantilla = Plantilla_Cuerpo_Fuerte.transform.FindChild("leg_buffed_right").gameObject;
		GameObject pierna_derecha_copia = Instantiate(pierna_derecha_plantilla) as GameObject;
		pierna_derecha_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalPiernaDerecho.x -= 1.0f;
		posicionLocalPiernaDerecho.y -= 5f;
		posicionLocalPiernaDerecho.z -= 0.25F;
		pierna_derecha_copia.transform.localPosition = posicionLocalPiernaDerecho;

		GameObject pierna_izquierda_plantilla = Plantilla_Cuerpo_Fuerte.transform.FindChild("leg_buffed_right").gameObject;
		GameObject pierna_izquierda_copia = Instantiate(pierna_izquierda_plantilla) as GameObject;
		pierna_izquierda_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalPiernaIzquierdo.x += 1.0f;
		posicionLocalPiernaIzquierdo.y -= 5f;
		posicionLocalPiernaIzquierdo.z -= 0.25F;
		pierna_izquierda_copia.transform.localPosition = posicionLocalPiernaIzquierdo;
	}

	/// <summary>
	/// Same leg offsets, (∓1, -5, -0.25), cloning separate right and left children of the skinny
	/// template.
	/// </summary>
	private void PosicionarPiernaEscualido(ref Vector3 posicionLocalPiernaDerecho, ref Vector3 posicionLocalPiernaIzquierdo)
	{
		GameObject pierna_derecha_plantilla = Plantilla_Cuerpo_Escualido.transform.FindChild("leg_skinny_right").gameObject;
		GameObject pierna_derecha_copia = Instantiate(pierna_derecha_plantilla) as GameObject;
		pierna_derecha_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalPiernaDerecho.x -= 1.0f;
		posicionLocalPiernaDerecho.y -= 5f;
		posicionLocalPiernaDerecho.z -= 0.25F;
		pierna_derecha_copia.transform.localPosition = posicionLocalPiernaDerecho;
		
		GameObject pierna_izquierda_plantilla = Plantilla_Cuerpo_Escualido.transform.FindChild("leg_skinny_left").gameObject;
		GameObject pierna_izquierda_copia = Instantiate(pierna_izquierda_plantilla) as GameObject;
		pierna_izquierda_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalPiernaIzquierdo.x += 1.0f;
		posicionLocalPiernaIzquierdo.y -= 5f;
		posicionLocalPiernaIzquierdo.z -= 0.25F;
		pierna_izquierda_copia.transform.localPosition = posicionLocalPiernaIzquierdo;
	}

	/// <summary>
	/// Arms get no y offset, so they sit at the builder's height: right at (-1.5, 0, -0.25), left
	/// at (1.5, 0, -0.25).
	/// </summary>
	private void PosicionarBrazoFuerte(ref Vector3 posicionLocalBrazoDerecho, ref Vector3 posicionLocalBrazoIzquierdo)
	{
		GameObject brazo_derecho_plantilla = Plantilla_Cuerpo_Fuerte.transform.FindChild("arm_buffed_right").gameObject;
		GameObject brazo_derecho_copia = Instantiate(brazo_derecho_plantilla) as GameObject;
		brazo_derecho_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalBrazoDerecho.x -= 1.5f;
		posicionLocalBrazoDerecho.z -= 0.25F;
		brazo_derecho_copia.transform.localPosition = posicionLocalBrazoDerecho;
		
		GameObject brazo_izquierdo_plantilla = Plantilla_Cuerpo_Fuerte.transform.FindChild("arm_buffed_left").gameObject;
		GameObject brazo_izquierdo_copia = Instantiate(brazo_izquierdo_plantilla) as GameObject;
		brazo_izquierdo_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalBrazoIzquierdo.x += 1.5f;
		posicionLocalBrazoIzquierdo.z -= 0.25F;
		brazo_izquierdo_copia.transform.localPosition = posicionLocalBrazoIzquierdo;
	}

	/// <summary>
	/// Takes the torso offset by value and returns it shifted down 3, giving (0, -3, 0);
	/// AgregarParteCuerpo stores the returned vector.
	/// </summary>
	private Vector3 PosicionarTorsoFuerte(Vector3 posicionLocalTorso)
	{
		GameObject plantilla = Plantilla_Cuerpo_Fuerte.transform.FindChild("torso_buffed").gameObject;
		GameObject copia = Instantiate(plantilla) as GameObject;
		copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalTorso.y -= 3;
		copia.transform.localPosition = posicionLocalTorso;
		return posicionLocalTorso;
	}

	private Vector3 PosicionarTorsoEscualido(Vector3 posicionLocalTorso)
	{
		GameObject plantilla = Plantilla_Cuerpo_Escualido.transform.FindChild("torso_skinny").gameObject;
		GameObject copia = Instantiate(plantilla) as GameObject;
		copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalTorso.y -= 3;
		copia.transform.localPosition = posicionLocalTorso;
		return posicionLocalTorso;
	}

	/// <summary>
	/// The medium torso sits half a unit higher than the other builds: (0, -2.5, 0).
	/// </summary>
	private Vector3 PosicionarTorsoMedio(Vector3 posicionLocalTorso)
	{
		GameObject plantilla = Plantilla_Cuerpo_Medio.transform.FindChild("torso_medium").gameObject;
		GameObject copia = Instantiate(plantilla) as GameObject;
		copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalTorso.y -= 2.5f;
		copia.transform.localPosition = posicionLocalTorso;
		return posicionLocalTorso;
	}
	
	/// <summary>
	/// Same arm offsets as the buffed build, (∓1.5, 0, -0.25).
	/// </summary>
	private void PosicionarBrazoMedio(ref Vector3 posicionLocalBrazoDerecho, ref Vector3 posicionLocalBrazoIzquierdo)
	{
		GameObject brazo_derecho_plantilla = Plantilla_Cuerpo_Medio.transform.FindChild("arm_medium_right").gameObject;
		GameObject brazo_derecho_copia = Instantiate(brazo_derecho_plantilla) as GameObject;
		brazo_derecho_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalBrazoDerecho.x -= 1.5f;
		posicionLocalBrazoDerecho.z -= 0.25F;
		brazo_derecho_copia.transform.localPosition = posicionLocalBrazoDerecho;
		
		GameObject brazo_izquierdo_plantilla = Plantilla_Cuerpo_Medio.transform.FindChild("arm_medium_left").gameObject;
		GameObject brazo_izquierdo_copia = Instantiate(brazo_izquierdo_plantilla) as GameObject;
		brazo_izquierdo_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalBrazoIzquierdo.x += 1.5f;
		posicionLocalBrazoIzquierdo.z -= 0.25F;
		brazo_izquierdo_copia.transform.localPosition = posicionLocalBrazoIzquierdo;
	}

	/// <summary>
	/// Same arm offsets again, (∓1.5, 0, -0.25), from the skinny template.
	/// </summary>
	private void PosicionarBrazoEscualido(ref Vector3 posicionLocalBrazoDerecho, ref Vector3 posicionLocalBrazoIzquierdo)
	{
		GameObject brazo_derecho_plantilla = Plantilla_Cuerpo_Escualido.transform.FindChild("arm_skinny_right").gameObject;
		GameObject brazo_derecho_copia = Instantiate(brazo_derecho_plantilla) as GameObject;
		brazo_derecho_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalBrazoDerecho.x -= 1.5f;
		posicionLocalBrazoDerecho.z -= 0.25F;
		brazo_derecho_copia.transform.localPosition = posicionLocalBrazoDerecho;
		
		GameObject brazo_izquierdo_plantilla = Plantilla_Cuerpo_Escualido.transform.FindChild("arm_skinny_left").gameObject;
		GameObject brazo_izquierdo_copia = Instantiate(brazo_izquierdo_plantilla) as GameObject;
		brazo_izquierdo_copia.transform.SetParent(PuntoCentralConstruccion.transform);
		posicionLocalBrazoIzquierdo.x += 1.5f;
		posicionLocalBrazoIzquierdo.z -= 0.25F;
		brazo_izquierdo_copia.transform.localPosition = posicionLocalBrazoIzquierdo;
	}
}
