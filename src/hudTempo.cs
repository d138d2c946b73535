/*
 * Shows the race countdown as three columns of digit objects and ends the race when it runs out.
 * Start hides all thirty digit objects, writes 70 to the PlayerPrefs key "tempo_corrida" and
 * schedules tempo once a second. Other scripts, such as refreshTempo, change the same key, so the
 * HUD follows the stored value. tempo picks the hundreds object and passes the rest to dezenas,
 * which picks the tens object and passes the last digit to unidades. Each column is cleared by its
 * zerar method before one object is enabled, so one digit per column stays visible.
 */
using UnityEngine;

public class hudTempo : MonoBehaviour {
	
	/// <summary>
	/// Hundreds column: cN is enabled when the hundreds digit is N.
	/// </summary>
	public GameObject c0;
	public GameObject c1;
	public GameObject c2;
	public GameObject c3;
	public GameObject c4;
	public GameObject c5;
	public GameObject c6;
	public GameObject c7;
	public GameObject c8;
	public GameObject c9;
	
	/// <summary>
	/// Tens column, chosen the same way by dezenas.
	/// </summary>
	public GameObject d0;
	public GameObject d1;
	public GameObject d2;
	public GameObject d3;
	public GameObject d4;
	public GameObject d5;
	public GameObject d6;
	public GameObject d7;
	public GameObject d8;
	public GameObject d9;
	
	/// <summary>
	/// Units column, chosen by unidades.
	/// </summary>
	public GameObject u0;
	public GameObject u1;
	public GameObject u2;
	public GameObject u3;
	public GameObject u4;
	public GameObject u5;
	public GameObject u6;
	public GameObject u7;
	public GameObject u8;
	public GameObject u9;
	public int record;
	
	/// <summary>
	/// Last value read from PlayerPrefs. For 300 to 999, the branches below reduce it in place to
	/// its last two digits.
	/// </summary>
	public int resultado;
	public int unidade;
	/// <summary>
	/// Remainder after the hundreds for values 100 to 299.
	/// </summary>
	public int provisorio;
	public GameObject timesup;
	public AudioClip gameOver;
	/// <summary>
	/// Set when the countdown first reaches zero, so the sound and banner fire once even though
	/// tempo keeps running.
	/// </summary>
	public bool acabou;
	
	void Start () {
		c0.renderer.enabled = false;
		c1.renderer.enabled = false;
		c2.renderer.enabled = false;
		c3.renderer.enabled = false;
		c4.renderer.enabled = false;
		c5.renderer.enabled = false;
		c6.renderer.enabled = false;
		c7.renderer.enabled = false;
		c8.renderer.enabled = false;
		c9.renderer.enabled = false;
		d0.renderer.enabled = false;
		d1.renderer.enabled = false;
		d2.renderer.enabled = false;
		d3.renderer.enabled = false;
		d4.renderer.enabled = false;
		d5.renderer.enabled = false;
		d6.renderer.enabled = false;
		d7.renderer.enabled = false;
		d8.renderer.enabled = false;
		d9.renderer.enabled = false;
		u0.renderer.enabled = false;
		u1.renderer.enabled = false;
		u2.renderer.enabled = false;
		u3.renderer.enabled = false;
		u4.renderer.enabled = false;
		u5.renderer.enabled = false;
		u6.renderer.enabled = false;
		u7.renderer.enabled = false;
		u8.renderer.enabled = false;
		u9.renderer.enabled = false;
		
		// Each load of the scene restarts the race at 70 seconds.
		PlayerPrefs.SetInt("tempo_corrida", 70);

		// The first tick comes after one second, so the digits stay hidden for that second and the
		// first value drawn is 69.
		InvokeRepeating("tempo", 1, 1);
		
	}
	
	
	void tempo()
	{
		
		// The count lives in PlayerPrefs rather than a field, so time added by a checkpoint script
		// shows on the next tick.
		PlayerPrefs.SetInt("tempo_corrida", PlayerPrefs.GetInt("tempo_corrida") - 1);
		
		resultado = PlayerPrefs.GetInt("tempo_corrida");
		
		// The value keeps falling below zero after time-up. Negative values match no range below,
		// so the display stays at 000.
		if(resultado<=0 && !acabou)
		{
			acabou = true;
			PlayerPrefs.SetString("bateu", "true");
			audio.PlayOneShot(gameOver);
			timesup.gameObject.SetActive(true);
		}
		
		// Worked example: 135 fails this range and enters the 100 branch, which sends 35 to
		// dezenas. dezenas shows d3 and sends 5 to unidades, which shows u5. Values above 999
		// match no branch and leave the old digits on screen.
		if(resultado>=0 && resultado<=99) // Posições das 3ª casas
		{
			zerarCentenas();
			c0.renderer.enabled = true;
			dezenas(resultado);
		}
		
		if(resultado>=100 && resultado<=199)
		{
			zerarCentenas();
			c1.renderer.enabled = true;
			provisorio = resultado - 100;
			dezenas(provisorio);
		}
		
		if(resultado>=200 && resultado<=299)
		{
			zerarCentenas();
			c2.renderer.enabled = true;
			provisorio = resultado - 200;
			dezenas(provisorio);
		}
		
		if(resultado>=300 && resultado<=399)
		{
			zerarCentenas();
			c3.renderer.enabled = true;
			// From here on the field itself holds the remainder (0 to 99). Every later range
			// starts at 400 or more, so the reduced value cannot enter a second branch.
			resultado = resultado - 300;
			dezenas(resultado);
		}
		
		if(resultado>=400 && resultado<=499)
		{
			zerarCentenas();
			c4.renderer.enabled = true;
			resultado = resultado - 400;
			dezenas(resultado);
		}
		
		if(resultado>=500 && resultado<=599)
		{
			zerarCentenas();
			c5.renderer.enabled = true;
			resultado = resultado - 500;
			dezenas(resultado);
		}
		
		if(resultado>=600 && resultado<=699)
		{
			zerarCentenas();
			c6.renderer.enabled = true;
			resultado = resultado - 600;
			dezenas(resultado);
		}
		
		if(resultado>=700 && resultado<=799)
		{
			zerarCentenas();
			c7.renderer.enabled = true;
			resultado = resultado - 700;
			dezenas(resultado);
		}
		
		if(resultado>=800 && resultado<=899)
		{
			zerarCentenas();
			c8.renderer.enabled = true;
			resultado = resultado - 800;
			dezenas(resultado);
		}
		
		if(resultado>=900 && resultado<=999)
		{
			zerarCentenas();
			c9.renderer.enabled = true;
			resultado = resultado - 900;
			dezenas(resultado);
		}

	}
	
	
	/// <summary>
	/// Takes 0 to 99. Anything outside matches no branch and leaves the tens and units as they
	/// were.
	/// </summary>
	void dezenas(int dezena)
	{
		
		if(dezena>=0 && dezena<=9)
		{
			zerarDezena();
			d0.renderer.enabled = true;
			unidade = dezena;
			unidades(unidade);
		}
		
		if(dezena>=10 && dezena<=19)
		{
			zerarDezena();
			d1.renderer.enabled = true;
			unidade = dezena - 10;
			unidades(unidade);
		}
		
		if(dezena>=20 && dezena<=29)
		{
			zerarDezena();
			d2.renderer.enabled = true;
			unidade = dezena - 20;
			unidades(unidade);
		}
		
		if(dezena>=30 && dezena<=39)
		{
			zerarDezena();
			d3.renderer.enabled = true;
			unidade = dezena - 30;
			unidades(unidade);
		}
		
		if(dezena>=40 && dezena<=49)
		{
			zerarDezena();
			d4.renderer.enabled = true;
			unidade = dezena - 40;
			unidades(unidade);
		}
		
		if(dezena>=50 && dezena<=59)
		{
			zerarDezena();
			d5.renderer.enabled = true;
			unidade = dezena - 50;
			unidades(unidade);
		}
		
		if(dezena>=60 && dezena<=69)
		{
			zerarDezena();
			d6.renderer.enabled = true;
			unidade = dezena - 60;
			unidades(unidade);
		}
		
		if(dezena>=70 && dezena<=79)
		{
			zerarDezena();
			d7.renderer.enabled = true;
			unidade = dezena - 70;
			unidades(unidade);
		}
		
		if(dezena>=80 && dezena<=89)
		{
			zerarDezena();
			d8.renderer.enabled = true;
			unidade = dezena - 80;
			unidades(unidade);
		}
		
		if(dezena>=90 && dezena<=99)
		{
			zerarDezena();
			d9.renderer.enabled = true;
			unidade = dezena - 90;
			unidades(unidade);
		}
		
	}
		
	
	/// <summary>
	/// Only 0 to 9 change the units column.
	/// </summary>
	void unidades(int unidad)
	{
		if(unidad == 0)
		{
			zerarUnidade();
			u0.renderer.enabled = true;		
		}
		if(unidad == 1)
		{
			zerarUnidade();
			u1.renderer.enabled = true;		
		}
		if(unidad == 2)
		{
			zerarUnidade();
			u2.renderer.enabled = true;		
		}
		if(unidad == 3)
		{
			zerarUnidade();
			u3.renderer.enabled = true;		
		}
		if(unidad == 4)
		{
			zerarUnidade();
			u4.renderer.enabled = true;		
		}
		if(unidad == 5)
		{
			zerarUnidade();
			u5.renderer.enabled = true;		
		}
		if(unidad == 6)
		{
			zerarUnidade();
			u6.renderer.enabled = true;		
		}
		if(unidad == 7)
		{
			zerarUnidade();
			u7.renderer.enabled = true;		
		}
		if(unidad == 8)
		{
			zerarUnidade();
			u8.renderer.enabled = true;		
		}
		if(unidad == 9)
		{
			zerarUnidade();
			u9.renderer.enabled = true;		
		}
		
	}
	
	
	/// <summary>
	/// Hides every tens object, so the one enabled next is the only one visible.
	/// </summary>
	void zerarDezena()
	{
		d0.renderer.enabled = false;
		d1.renderer.enabled = false;
		d2.renderer.enabled = false;
		d3.renderer.enabled = false;
		d4.renderer.enabled = false;
		d5.renderer.enabled = false;
		d6.renderer.enabled = false;
		d7.renderer.enabled = false;
		d8.renderer.enabled = false;
		d9.renderer.enabled = false;
	}
	
	
	void zerarUnidade()
	{
		u0.renderer.enabled = false;
		u1.renderer.enabled = false;
		u2.renderer.enabled = false;
		u3.renderer.enabled = false;
		u4.renderer.enabled = false;
		u5.renderer.enabled = false;
		u6.renderer.enabled = false;
		u7.renderer.enabled = false;
		u8.renderer.enabled = false;
		u9.renderer.enabled = false;
	}
	
	void zerarCentenas()
	{
		c0.renderer.enabled = false;
		c1.renderer.enabled = false;
		c2.renderer.enabled = false;
		c3.renderer.enabled = false;
		c4.renderer.enabled = false;
		c5.renderer.enabled = false;
		c6.renderer.enabled = false;
		c7.renderer.enabled = false;
		c8.renderer.enabled = false;
		c9.renderer.enabled = false;
	}
	
	

}
