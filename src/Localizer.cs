/*
 * Translates UI and tip texts by exact-match lookup in a static dictionary. The dictionary is
 * built on the first call to t and filled with Spanish entries only when the system language is
 * Spanish. In every other case it stays empty, and t returns its input unchanged. Callers must
 * pass the English text exactly as keyed, including line breaks and spaces, or they get the
 * English back.
 */
using UnityEngine;
using System.Collections.Generic;

public class Localizer : MonoBehaviour {

	/// <summary>
	/// Null until the first call to t creates it; after that it is shared by all callers for the
	/// rest of the run.
	/// </summary>
	private static Dictionary<string, string> d;
	/// <summary>
	/// Set once the dictionary is built, so the system language is read only on the first call.
	/// </summary>
	private static bool initialized;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException on a duplicate key, so each English text may appear
	/// only once here; translations, however, may repeat.
	/// </summary>
	private static void createSpanish(){
		d.Add ("Play", "Jugar");
		d.Add ("Credits", "Créditos");
		d.Add ("Quit", "Salir");
		d.Add ("Full version", "Comprar");
		// Two different keys map to the same Spanish word, which Dictionary allows for values.
		d.Add ("No ads", "Comprar");
		d.Add ("Level complete", "Nivel completo");
		d.Add ("Level failed, try again", "Has fallado, inténtalo otra vez");
		d.Add ("Select level", "Selección de nivel");
		d.Add ("Not enough stars", "Estrellas insuficientes");
		// These two keys are sentence fragments whose leading and trailing spaces and newlines
		// belong to the key, so the caller's pieces must match them character for character.
		d.Add ("You need at least ", "Necesitas al menos ");
		d.Add (" stars\nin the previous levels\nto proceed.", " estrellas\nen los niveles previos\npara continuar.");
		d.Add ("Design, programming and testing:\n", "Diseño, programación y pruebas:\n");
		d.Add ("Contributors:\n", "Contribuciones:\n");
		d.Add ("Nikolai Varga - Music\n", "Nikolai Varga - Música\n");
		d.Add ("Jonas Lindqvist (www.texture-artist.example) - Textures\n", "Jonas Lindqvist (www.texture-artist.example) - Texturas\n");
		d.Add ("Mark Holloway - Barrel model\n", "Mark Holloway - Modelo barril\n");
		d.Add ("Do you really\nwant to quit?", "¿Salir del juego?");
		d.Add ("Congratulations!\nAll robots have been destroyed.", "¡Felicidades!\nTodos los robots han sido destruidos.");
		d.Add ("The galaxy is safe again.", "La galaxia está de nuevo a salvo.");
		d.Add ("Now you can return home as a hero.", "Ahora puedes volver a casa como un héroe");
		d.Add ("THE END", "FIN");

		// Level tips from prepare_current_level are looked up with these keys, so a tip edited
		// there needs the same edit here or it stays in English.
		d.Add ("Destroy all robots", "Destruye los robots");
		d.Add ("Tap to shoot!", "¡Toca para disparar!");
		d.Add ("Tap and drag to rotate\nthe view", "Toca y arrastra\npara rotar la vista");
		d.Add ("There's a robot\nbehind the wall!", "¡Hay un robot\ndetrás de la pared!");
		d.Add ("Use the left motion controller\nto get a better angle", "Usa el controlador\nizquierdo para\nconseguir un mejor\nángulo");
		d.Add ("Destroy the blue\nrobots", "Destruye los robots\nazules");
		d.Add ("Use boxes to\ndestroy gray robots", "Usa las cajas para\ndestruir los robots grises");
		d.Add ("Use the boxes to\ndestroy the robots", "Usa las cajas para\ndestruir los robots");
		d.Add ("Use the box to\ndestroy the robot", "Usa la caja para\ndestruir al robot");
		d.Add ("Where is the\nhidden robot?", "¿Dónde está el\nrobot oculto?");
		d.Add ("Fire can also\ndestroy robots", "El fuego puede\nacabar con los robots");
		d.Add ("Destroy the robot", "Destruye el robot");
		d.Add ("Some walls can be used\nto destroy robots", "Algunas paredes\npueden usarse\npara destruir robots");
		d.Add ("You can break down\nsome columns...", "Puedes derribar algunas\ncolumnas...");
		d.Add ("No-gravity boxes\nare not affected\nby gravity", "Las cajas de no-gravedad\nson inmunes a\nla gravedad");
		d.Add ("Teleporters can help\nyou... use them!", "Los teletransportadores\npueden ayudarte...\n¡úsalos!");		
		d.Add ("Use asteroids to destroy\nthe robots!", "Utiliza los asteroides para\ndestruir a los robots");
		d.Add ("Shoot the comet!", "¡Dispara al cometa!");
		d.Add ("The last robots! :-)", "Los últimos robots :-)");

		d.Add ("Loading", "Cargando");
		d.Add ("Game paused", "Juego en pausa");
		d.Add ("Restart level?", "¿Reiniciar nivel?");
		d.Add ("Exit to main menu?", "¿Salir al menú principal?");
		d.Add ("The magnetic field of the\nnearby star is blocking the laser.", "El campo magnético de la estrella\nestá bloqueando el láser.");
		d.Add ("The dark matter laser can\nbe used only once\neach 24 hours.\n\nShoot laser now?", "El láser de materia oscura\nsólo puede usarse\nuna vez cada 24 horas.\n\n¿Disparar ahora?");
		d.Add ("The dark matter laser can\nbe used only once\neach 24 hours.", "El láser de materia oscura\nsólo puede usarse\nuna vez cada 24 horas.");
		d.Add ("Full version has 100 levels,\nlots of new elements\nand unlimited fun!\n\nGo to the App Store now?", "La versión completa tiene\n100 niveles,\nnuevos elementos\ny diversión ilimitada.\n\n¿Ir a la App Store ahora?");
		d.Add ("Full version has 100 levels,\nlots of new elements\nand unlimited fun!\n\nUpgrade now?", "La versión completa tiene\n100 niveles,\nnuevos elementos\ny diversión ilimitada.\n\n¿Actualizar ahora?");
		d.Add ("Buy the pro version to remove\nads and enjoy the best\nDeadly Robots experience.\n\nGo to the Play Store now?", "Disfruta el juego\nsin anuncios.\n\n¿Ir a la Play Store ahora?");
	}

	/// <summary>
	/// Returns the Spanish text for an exact key match, otherwise the input itself.
	/// </summary>
	public static string t(string text)
	{
		if(!initialized){
			d = new Dictionary<string, string> ();
			// Only Spanish is supported; any other system language leaves the dictionary empty.
			if (Application.systemLanguage == SystemLanguage.Spanish)  createSpanish();
			initialized = true;
		}
		// ContainsKey throws ArgumentNullException for a null key, so t cannot take null.
		if (d.ContainsKey (text)) return d [text];
		return text;
	}
	
}
