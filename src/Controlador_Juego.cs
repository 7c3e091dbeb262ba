/*
 * Runs one round of the game: a random figure model is loaded from Resources, and the player picks
 * an arm, leg and torso build, each cycled through three sprites and mirrored on the
 * Controlador_Cuerpo builder. A one-second countdown coroutine, started and stopped by name, ends
 * the round as a loss at zero; the play button instead stops it and scores the chosen parts
 * against the figure's weight. finDelJuego drops the figure under gravity, waits five seconds and
 * shows the win or loss menu. siguienteNivel and reiniciar reset the round, each level 10 seconds
 * shorter, until the third level opens the final scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Controlador_Juego : MonoBehaviour {
    

    /// <summary>
    /// Indexed by gordo_seleccionado; the three resistance tables are indexed by the part
    /// selections, so entry k of each pairs with the k-th sprite Resources.LoadAll returned for
    /// that part. A part total ranges from 8 (1+3+4) to 18 (3+7+8).
    /// </summary>
    int[] pesos = {17, 13, 8 };
    int[] resistenciaBrazos = { 1, 3, 2 };
    int[] resistenciaPiernas = { 3, 7, 5 };
    int[] resistenciaTorsos = { 4, 8, 6 };

    /// <summary>
    /// These counts bound the random model index and the selection wrap-around, so they have to
    /// match the array lengths and the number of loaded models and sprites.
    /// </summary>
    int cantidadGordos = 3;
    int cantidadSpritesPorParte = 3;

    //para instanciar esclavos
    public GameObject creadorEsclavos;
    
    //canvas
    public GameObject escenaFinal;
    public GameObject menuVictoria;
    public GameObject menuDerrota;
	public GameObject menuPausa;
    
    //gordo
    private Vector3 posicionInicialGordo;
    public GameObject gordo;

    //valores del contenedor
    public Image contenedorBrazo;
    public Image contenedorPierna;
    public Image contenedorTorso;
    
    public Text txtTimer;
    public int maxTime;

    //cargar recursos
    private Object[] brazos;
    private Object[] piernas;
    private Object[] torsos;

    //parte seleccionada
    private int gordo_seleccionado;
    private int brazo_seleccionado;
    private int torso_seleccionado;
    private int pierna_seleccionado;
    
    //cronometro
    private int tiempo;
    
    
    //nivel
    private int nivel;
    
    void Start () {
        tiempo = maxTime;
        nivel = 0;
        txtTimer.text = "Tiempo: " + tiempo + " seg";
        
        cargarRecursos();
        
        seleccionarGordo();

        //Iniciar el cronometro
        StartCoroutine("timer");

       // Saved once, after the first model is built; reiniciar puts the figure back here before
       // each new round.
       posicionInicialGordo = gordo.transform.position;

    }
    
    private void cargarRecursos() {
        brazos = Resources.LoadAll("Texturas/Brazos", typeof(Sprite));
        piernas = Resources.LoadAll("Texturas/Piernas", typeof(Sprite));
        torsos = Resources.LoadAll("Texturas/Torsos", typeof(Sprite));

        // Shows the current selection, which reiniciar keeps, so the preview matches the body
        // rebuilt below.
        contenedorBrazo.sprite = (Sprite)brazos[brazo_seleccionado];
        contenedorPierna.sprite = (Sprite)piernas[pierna_seleccionado];
        contenedorTorso.sprite = (Sprite)torsos[torso_seleccionado];
        
        // Enum.Parse throws unless the sprite name is exactly a ParteCuerpo member name.
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), brazos[brazo_seleccionado].name));
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), piernas[pierna_seleccionado].name));
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), torsos[torso_seleccionado].name));
    }

	/// <summary>
	/// Stopping by name works because the timer is always started by its string name; resuming
	/// starts a new coroutine that continues from the current tiempo, which is not reset here.
	/// </summary>
	public void pausar(bool detener)
	{
		if(detener)
		{
			StopCoroutine("timer");
			menuPausa.SetActive (true);
		}
		else
		{
			menuPausa.SetActive (false);
			StartCoroutine ("timer");
		}
	}
    /// <summary>
    /// Each call shortens the next round by 10 seconds: with maxTime 60, the three rounds last 60,
    /// 50 and 40 seconds. On the third call nivel reaches 3, and deactivating this object also
    /// stops its coroutines.
    /// </summary>
    public void siguienteNivel() {
        nivel++;
        maxTime -= 10;

        if(nivel == 3)
        {
            gameObject.SetActive (false);
            escenaFinal.SetActive(true);
        }
        else{
            reiniciar();   
        }
    }
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2; the
    /// model is parented under gordo at its local origin and turned 180 degrees about Y.
    /// </summary>
    private void seleccionarGordo() {
        //cargar objetos gordos
        Object[] gordos = Resources.LoadAll("Modelos/Gordos", typeof(GameObject));

        //inicializar variables
        gordo_seleccionado = Random.Range(0, cantidadGordos);
        Debug.Log("gordo selecciodo" + gordo_seleccionado);

        //cargar gordo
        GameObject temp = (GameObject)Instantiate(gordos[gordo_seleccionado]);

        temp.transform.SetParent(gordo.transform);
        temp.transform.localPosition = Vector3.zero;
        temp.transform.Rotate(new Vector3(0 ,180, 0));
    }
    /// <summary>
    /// Velocity is cleared and gravity turned off so the figure hangs still until finDelJuego
    /// enables gravity; the builder collider that a failed result disabled is switched back on.
    /// </summary>
    public void reiniciar()
    {
        
        tiempo = maxTime;
        txtTimer.text = "Tiempo: " + tiempo + " seg";

        //devolver el gordo a su posicion inicial, en reposo
        gordo.transform.position = posicionInicialGordo;
        gordo.rigidbody.velocity = Vector3.zero;
        gordo.rigidbody.useGravity = false;
        creadorEsclavos.GetComponent<BoxCollider>().enabled = true;
        
        //remover antiguo
        for (int i = 0; i < gordo.transform.childCount ; i++) {
            DestroyImmediate(gordo.transform.GetChild(i).gameObject);
        }

        cargarRecursos();

        seleccionarGordo();

        //Iniciar el cronometro
        StartCoroutine("timer");
    }

    /// <summary>
    /// Wraps forward: from index 2, (2+1) % 3 gives 0.
    /// </summary>
    public void botonBrazosArriba() {
        brazo_seleccionado = (brazo_seleccionado + 1) % cantidadSpritesPorParte;
        contenedorBrazo.sprite = (Sprite)brazos[brazo_seleccionado];
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), brazos[brazo_seleccionado].name));
    }
    /// <summary>
    /// Wraps backward: from 0 the decrement gives -1, which is reset to 2.
    /// </summary>
    public void botonBrazosAbajo() {
        brazo_seleccionado--;
        if (brazo_seleccionado < 0) {
            brazo_seleccionado = cantidadSpritesPorParte - 1;
        }
        contenedorBrazo.sprite = (Sprite)brazos[brazo_seleccionado];
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), brazos[brazo_seleccionado].name));
    }
    public void botonPiernasArriba() {
        pierna_seleccionado = (pierna_seleccionado + 1) % cantidadSpritesPorParte;
        contenedorPierna.sprite = (Sprite)piernas[pierna_seleccionado];
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), piernas[pierna_seleccionado].name));
    }
    public void botonPiernasAbajo() {
        pierna_seleccionado--;
        if (pierna_seleccionado < 0) {
            pierna_seleccionado = cantidadSpritesPorParte - 1;
        }
        contenedorPierna.sprite = (Sprite)piernas[pierna_seleccionado];
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), piernas[pierna_seleccionado].name));
    }
    public void botonTorsoArriba() {
        torso_seleccionado = (torso_seleccionado + 1) % cantidadSpritesPorParte;
        contenedorTorso.sprite = (Sprite)torsos[torso_seleccionado];
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), torsos[torso_seleccionado].name));
    }
    public void botonTorsoAbajo() {
        torso_seleccionado--;
        if (torso_seleccionado < 0) {
            torso_seleccionado = cantidadSpritesPorParte - 1;
        }
        contenedorTorso.sprite = (Sprite)torsos[torso_seleccionado];
        creadorEsclavos.GetComponent<Controlador_Cuerpo>().AgregarParteCuerpo((ParteCuerpo)System.Enum.Parse(typeof(ParteCuerpo), torsos[torso_seleccionado].name));
    }

    /// <summary>
    /// Stopping the timer first keeps a time-out from starting a second finDelJuego for the same
    /// round.
    /// </summary>
    public void botonJugar()
    {
        StopCoroutine("timer");
        StartCoroutine(finDelJuego(calcularResultado()));
    }

    /// <summary>
    /// Succeeds when weight and part total differ by at most 3. Weight 17 with all index-1 parts
    /// (3+7+8 = 18): 20 &lt; 18 and 17 &gt; 21 are both false, so it succeeds; weight 8 with the
    /// same parts gives 11 &lt; 18, so it fails.
    /// </summary>
    bool calcularResultado()
    {
        int resistencia = resistenciaBrazos[brazo_seleccionado] + resistenciaPiernas[pierna_seleccionado] + resistenciaTorsos[torso_seleccionado];
                
        Debug.Log("resistencia" + resistencia);
        Debug.Log("peso" + pesos[gordo_seleccionado]);
        Debug.Log("brazo selecciodo" + brazo_seleccionado);

        bool exito = true;
        if (pesos[gordo_seleccionado] + 3 < resistencia)        //resistencia de mas
        {
            exito = false;
            // Both failure branches disable the builder's BoxCollider; reiniciar enables it again.
            creadorEsclavos.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            if (pesos[gordo_seleccionado] > resistencia + 3)        //moriria de hambre antes de romperse
            {
                exito = false;
                creadorEsclavos.GetComponent<BoxCollider>().enabled = false;
            }
        }
        return exito;
    }

    //disminuir el tiempo cada 1 seg
    public IEnumerator timer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            tiempo--;
            txtTimer.text = "Tiempo: " + tiempo + " seg";
            if (tiempo == 0)
            {
                StartCoroutine(finDelJuego(false));
                break;
            }
        }
    }

    /// <summary>
    /// The camera pulls back to z -20 while the figure falls for five seconds, then returns to z
    /// -10 before the result menu appears.
    /// </summary>
    public IEnumerator finDelJuego(bool exito) {
        
        Camera.main.transform.position = new Vector3(0, 0, -20);

        gordo.rigidbody.useGravity = true;
        yield return new WaitForSeconds(5f);

        Camera.main.transform.position = new Vector3(0, 0, -10);

        if (exito)
        {
            menuVictoria.SetActive(true);
        }
        else
        {
            menuDerrota.SetActive(true);
        }
    }

    void InciarCaida()
    {
    }
}
