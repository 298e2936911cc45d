/*
 * Localizes the daily reward panel: the title, five day labels built from the day string, and five
 * reward flags. Each flag shows a plus sign and the matching dayly value from the Aplikacija
 * component on the object named Aplikacija, which is looked up again on every call.
 */
using Mono.Xml;
using UnityEngine;
using UnityEngine.UI;

public class Language_DailyReward: LanguageBase {
	
	public Text dailyAwards;
	public Text day1;
	public Text day2;
	public Text day3;
	public Text day4;
	public Text day5;
	
	public Text day1Flag;
	public Text day2Flag;
	public Text day3Flag;
	public Text day4Flag;
	public Text day5Flag;
	
	protected override void SetList()
	{
		Inicijalizacija ();
		
		listTextStructura.Add(new TextSturuktua(dailyAwards));
		listTextStructura.Add(new TextSturuktua(day1));
		listTextStructura.Add(new TextSturuktua(day2));
		listTextStructura.Add(new TextSturuktua(day3));
		listTextStructura.Add(new TextSturuktua(day4));
		listTextStructura.Add(new TextSturuktua(day5));

		listTextStructura.Add(new TextSturuktua(day1Flag));
		listTextStructura.Add(new TextSturuktua(day2Flag));
		listTextStructura.Add(new TextSturuktua(day3Flag));
		listTextStructura.Add(new TextSturuktua(day4Flag));
		listTextStructura.Add(new TextSturuktua(day5Flag));
		
	}
	
	public override void OnLanguageChange(){
		
		SetFont ();
		
		dailyAwards.text = LanguageManager.dailyAwards;
		// With the default strings this gives "DAY 1"; only the word comes from the language file,
		// and the number is fixed.
		day1.text = LanguageManager.day + " 1";
		day2.text = LanguageManager.day + " 2";
		day3.text = LanguageManager.day + " 3";
		day4.text = LanguageManager.day + " 4";
		day5.text = LanguageManager.day + " 5";
		
		Aplikacija ap = GameObject.Find("Aplikacija").GetComponent<Aplikacija> ();
		
		// For example, a dayly1 of 50 shows "+50".
		day1Flag.text = "+"+ ap.dayly1;
		day2Flag.text = "+"+ ap.dayly2;
		day3Flag.text = "+"+ ap.dayly3;
		day4Flag.text = "+"+ ap.dayly4;
		day5Flag.text = "+"+ ap.dayly5;
		
	}
}
