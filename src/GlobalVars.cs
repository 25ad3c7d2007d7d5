/*
 * Holds game-wide settings and state as static fields. Every scene's controllers share them
 * without needing an instance, and they keep their values across scene loads for the session but
 * are not saved here.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour {

	public static bool sound = true;
	public static bool vib = true;

	/// <summary>
	/// The car selector starts from this index and sets it to 1 to 4 on confirm.
	/// </summary>
	public static int camionElegido = 1;

	public static float tiempo_nivel;

	public static bool carrera_iniciada;
	public static bool juego_pausado;

	public static bool juego_terminado;

	public static string tiempo_carrera = "";

	public static float tiempo_carrera_float;

	public static int nivel = 1;
	public static int parte_juego = 1;

	public static bool ha_pasado_trigger;

	public static int num_cortes = 1;

	public static bool es_animacion;
	public static bool es_carga;

    public static bool muestra_flechas = true;

    public static bool tiene_ayuda = true;

    public static bool ha_pulsado_cortar;

    public static int pasada_rocas;

    public static int faltantes;

    public static bool tiene_info;

    public static bool emergente_pausa;




}
