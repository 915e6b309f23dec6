/*
 * Holds the language choice and its UI string table as statics that other scripts read. Whenever
 * lang changes, including the first Update because lastlang starts at -1, Update fills all 43
 * strings and rewrites the options file. While options screen 1 is open, touching a flag texture
 * sets lang, and the next Update applies the change.
 */
using UnityEngine;
using System.IO;

public class languages : MonoBehaviour 
{
	/// <summary>
	/// 0 selects English and 1 Russian; any other value leaves the table unchanged.
	/// </summary>
	public static int lang;//язык 0-английский, 1-русский. 
	public static string[] textstr = new string[20];//текста переменные. выполняющие определенную функцию или развернут в две строки
	
	
	
	public Texture2D eng, rus;
	private Rect _eng, _rus;

	private int wight;

	public int lastlang = -1;

	void Start () 
	{
		// Replaces the 20-slot initial array, because Update writes indexes up to 42.
		textstr = new string[43];
	}
	
	void Update () 
	{
		
		if(lastlang != lang)
		{
			if(lang == 0)
			{
				textstr[0] = "Yes";
				textstr[1] = "No";
				textstr[2] = "Menu";
				textstr[3] = "Continue";
				textstr[4] = "Settings";
				textstr[5] = "Exit";
				textstr[6] = "Fastest";
				textstr[7] = "Fast";
				textstr[8] = "Simple";
				textstr[9] = "Good";
				textstr[10] = "Beautiful";
				textstr[11] = "Fantastic";
				textstr[12] = "Quality level: ";
				textstr[13] = "Reflection: ";
				textstr[14] = "Accept";
				textstr[15] = "Cancel";
				textstr[16] = "Are you sure? ";
				textstr[17] = "Color";
				textstr[18] = "Color 2";
				textstr[19] = "Garage";
				textstr[20] = "Copy";
				textstr[21] = "Car traffic: ";
				textstr[22] = "Low";
				textstr[23] = "Medium";
				textstr[24] = "High";
				textstr[25] = "About the developer";
				textstr[26] = "VK";
				textstr[27] = "Facebook";
				textstr[28] = "To the city";
				textstr[29] = "Control";
				textstr[30] = "Steering: ";
				textstr[31] = "Buttons";
				textstr[32] = "Accelerometer";
				textstr[33] = "Let's go!";
				textstr[34] = "Night";
				textstr[35] = "Water: ";
				textstr[36] = "Show FPS: ";
				textstr[37] = "Twitter";
				textstr[38] = "YouTube";
				textstr[39] = "Google Play";
				textstr[40] = "Reset progress";
				textstr[41] = "Call 911";
				textstr[42] = "It will cost 2000$";
			}
			
			if(lang == 1)
			{
				textstr[0] = "Да";
				textstr[1] = "Нет";
				textstr[2] = "Меню";
				textstr[3] = "Продолжить";
				textstr[4] = "Настройки";
				textstr[5] = "Выход";
				textstr[6] = "Очень низко";
				textstr[7] = "Низко";
				textstr[8] = "Просто";
				textstr[9] = "Хорошо";
				textstr[10] = "Высоко";
				textstr[11] = "Очень высоко";
				textstr[12] = "Уровень графики: ";
				textstr[13] = "Уровень отражений: ";
				textstr[14] = "Принять";
				textstr[15] = "Отменить";
				textstr[16] = "Вы уверены? ";
				textstr[17] = "Цвет";
				textstr[18] = "Цвет 2";
				textstr[19] = "Гараж";
				textstr[20] = "Скопировать";
				textstr[21] = "Поток авто: ";
				textstr[22] = "Низкий";
				textstr[23] = "Средний";
				textstr[24] = "Высокий";
				textstr[25] = "О разработчике";
				textstr[26] = "VK";
				textstr[27] = "Facebook";
				textstr[28] = "В город";
				textstr[29] = "Управление";
				textstr[30] = "Руление: ";
				textstr[31] = "Кнопки";
				textstr[32] = "Акселерометр";
				textstr[33] = "Поехали!";
				textstr[34] = "Ночь";
				textstr[35] = "Вода: ";
				textstr[36] = "Показ FPS: ";
				textstr[37] = "Twitter";
				textstr[38] = "YouTube";
				textstr[39] = "Google Play";
				textstr[40] = "Сбросить прогресс";
				textstr[41] = "Вызвать 911";
				textstr[42] = "Это будет стоить 2000$";
			}
			
			
			// Writes seven settings, one per line, in a fixed order that a reader of this file
			// depends on; only the language line comes from this class.
			StreamWriter optionswr = new StreamWriter(Application.persistentDataPath+"/option.solvaro");
			
			optionswr.WriteLine(QualitySettings.GetQualityLevel());//первая строчка = уровень графики
            optionswr.WriteLine(menuoptions.reflect);//вторая строчка = уровень reflect
            optionswr.WriteLine(lang);//третья строчка = язык.0 - английский, 1 - русский
            optionswr.WriteLine(menuoptions.bots);// четвертая строчка poToka
            optionswr.WriteLine(menuoptions.water);// пятая строчка вода
            optionswr.WriteLine(menuoptions.sfps);// шестая строчка показ фпс
            optionswr.WriteLine(menuoptions.rulen);// последняя строчка руление
            
			
			optionswr.Close();
			
			lastlang = lang;
		}
		
		

		if(menuoptions.ind == 1)
		{
		Touch[] touch = Input.touches;
		for (var i = 0; i < Input.touchCount; ++i) 
		{
			Vector3 pos = touch[i].position;
			// Touch positions count up from the bottom of the screen and GUI rects count down from
			// the top, so y is flipped before the hit test.
			pos.y = Screen.height-pos.y;
				if (_eng.Contains (pos) && touch[i].phase == TouchPhase.Began)
				{
					lang = 0;
				}
				
				
				if (_rus.Contains (pos) && touch[i].phase == TouchPhase.Began)
				{
					lang = 1;
				}
		}
		}
	}
	
	void OnGUI()
	{
		if(Screen.width != wight)
		{
			// Both buttons are size wide and 0.6*size tall, stacked at the bottom right; a 1080
			// screen gives size 250, with English at y 930 and Russian above it at y 780.
			int size = Screen.height/100*25;
			
			_eng = new Rect(Screen.width-size*1.0f, Screen.height-size*0.6f, size, size*0.6f);
			_rus = new Rect(Screen.width-size*1.0f, Screen.height-size*1.2f, size, size*0.6f);
		}
		
		if(menuoptions.ind == 1)
		{
			GUI.DrawTexture(_eng, eng);
			GUI.DrawTexture(_rus, rus);
		}
	}
}
