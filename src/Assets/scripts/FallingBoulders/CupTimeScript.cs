/*
 * Holds a per-level table of three cup times and a maximum play time, keyed by chapter and level,
 * and answers lookups on it through static methods. Awake empties the shared static list and
 * appends 101 entries in a fixed order: chapter 1 levels 1 to 11, then chapters 2 to 10 with
 * levels 1 to 10 each. Every getter scans the list from the start and returns the first entry
 * whose chapter and level both match, or zeros when none does. Since the list is static, lookups
 * only see data once some instance has run Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour so that Unity calls Awake on a scene object. It has no instance field
/// and every query method is static, so other scripts call them through the class name without
/// holding a reference to this component. At least one instance must be in a loaded scene and have
/// woken up before the first query, or every getter returns 0.
/// </summary>
public class CupTimeScript : MonoBehaviour
{
	//this script manages the cup times for the levels

	//create cup time struct
	//variable for chapter
	//variable for level in that chapter
	//varibale for cup1time
	//variable for cup2time
	//variable for cup3time
	//variable for maxPlayTime

	public struct CupTimes 
	{
		/// <summary>
		/// First half of the lookup key. Every getter compares it together with level, so a caller
		/// must pass both. Stored chapters run from 1 to 10 and none is 0, which is what lets the
		/// all-zero value from GetAllLevelTimes stand for a failed lookup.
		/// </summary>
		public int chapter{get;set;}
		/// <summary>
		/// Level number inside its chapter. Numbering restarts at 1 in each chapter, so levels 1 to
		/// 10 occur once per chapter and level 11 exists only in chapter 1; a level value only
		/// identifies an entry when paired with its chapter.
		/// </summary>
		public int level{get;set;}
		/// <summary>
		/// First of three cup times. In every stored entry cup1time is smaller than cup2time, which
		/// is smaller than cup3time; chapter 1 and chapter 2 level 3 use 10 here, and every other
		/// entry uses 5.
		/// </summary>
		public int cup1time{get;set;}
		/// <summary>
		/// Second cup time, always between the other two in the stored data: 20 for chapter 1 level
		/// 1, 15 for the other chapter 1 levels and chapter 2 level 3, and 10 everywhere else.
		/// </summary>
		public int cup2time{get;set;}
		/// <summary>
		/// Third and largest cup time: 30 for chapter 1 level 1, 20 for the rest of chapter 1 and
		/// chapter 2 level 3, and 15 for all remaining entries.
		/// </summary>
		public int cup3time{get;set;}
		/// <summary>
		/// Set separately for each level and not derived from the cup times. Because the cup times
		/// barely change across the table, this is the main value that tells the levels of one
		/// chapter apart. Like the other fields it reads 0 whenever the chapter-level pair is
		/// absent.
		/// </summary>
		public int maxPlayTime{get;set;}
	}

	//create cup time list
	private static List<CupTimes> LevelTimesList = new List<CupTimes>();

	/// <summary>
	/// Rebuilds the whole table each time an instance of this component wakes. Because the list is
	/// static, a second instance or a reloaded scene empties and refills the same list instead of
	/// creating another one. After any Awake the list therefore holds exactly the 101 entries
	/// below, in this order. Order only matters if a chapter-level pair were added twice, because
	/// lookups stop at the first match; the current data has no such duplicate.
	/// </summary>
	void Awake()
	{
		// Without this clear, every later Awake would append another 101 entries to the static
		// list, so it would grow on each scene load. The getters would still return the first
		// copy, but every scan for a missing pair would walk the enlarged list.
		LevelTimesList.Clear();
		//Add times into list
        CupTimes levelinstantiate0 = new CupTimes();
        // Every entry follows the same pattern: a new zeroed struct, six property sets, then Add.
        // CupTimes is a value type, so Add stores a copy. Every property must therefore be set
        // before Add, because a change to the local afterwards would not reach the list.
        levelinstantiate0.chapter = 1;
        levelinstantiate0.level = 1;
        levelinstantiate0.cup1time = 10;
        levelinstantiate0.cup2time = 20;
        levelinstantiate0.cup3time = 30;
        // Chapter 1 level 1 is the only entry with cup times 10, 20 and 30; the next ten chapter 1
        // levels share 10, 15 and 20, and only maxPlayTime changes between them.
        levelinstantiate0.maxPlayTime = 35;

        // Entries must stay unique per chapter and level. A second entry for chapter 1 level 1
        // added anywhere later would never be returned, because the scan finds this earlier one
        // first.
        LevelTimesList.Add(levelinstantiate0);

        CupTimes levelinstantiate1 = new CupTimes();
        levelinstantiate1.chapter = 1;
        levelinstantiate1.level = 2;
        levelinstantiate1.cup1time = 10;
        levelinstantiate1.cup2time = 15;
        levelinstantiate1.cup3time = 20;
        levelinstantiate1.maxPlayTime = 25;

        LevelTimesList.Add(levelinstantiate1);

        CupTimes levelinstantiate2 = new CupTimes();
        levelinstantiate2.chapter = 1;
        levelinstantiate2.level = 3;
        levelinstantiate2.cup1time = 10;
        levelinstantiate2.cup2time = 15;
        levelinstantiate2.cup3time = 20;
        levelinstantiate2.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate2);

        CupTimes levelinstantiate3 = new CupTimes();
        levelinstantiate3.chapter = 1;
        levelinstantiate3.level = 4;
        levelinstantiate3.cup1time = 10;
        levelinstantiate3.cup2time = 15;
        levelinstantiate3.cup3time = 20;
        levelinstantiate3.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate3);

        CupTimes levelinstantiate4 = new CupTimes();
        levelinstantiate4.chapter = 1;
        levelinstantiate4.level = 5;
        levelinstantiate4.cup1time = 10;
        levelinstantiate4.cup2time = 15;
        levelinstantiate4.cup3time = 20;
        levelinstantiate4.maxPlayTime = 20;

        LevelTimesList.Add(levelinstantiate4);

        CupTimes levelinstantiate5 = new CupTimes();
        levelinstantiate5.chapter = 1;
        levelinstantiate5.level = 6;
        levelinstantiate5.cup1time = 10;
        levelinstantiate5.cup2time = 15;
        levelinstantiate5.cup3time = 20;
        levelinstantiate5.maxPlayTime = 15;

        LevelTimesList.Add(levelinstantiate5);

        CupTimes levelinstantiate6 = new CupTimes();
        levelinstantiate6.chapter = 1;
        levelinstantiate6.level = 7;
        levelinstantiate6.cup1time = 10;
        levelinstantiate6.cup2time = 15;
        levelinstantiate6.cup3time = 20;
        levelinstantiate6.maxPlayTime = 25;

        LevelTimesList.Add(levelinstantiate6);

        CupTimes levelinstantiate7 = new CupTimes();
        levelinstantiate7.chapter = 1;
        levelinstantiate7.level = 8;
        levelinstantiate7.cup1time = 10;
        levelinstantiate7.cup2time = 15;
        levelinstantiate7.cup3time = 20;
        levelinstantiate7.maxPlayTime = 30;	

        LevelTimesList.Add(levelinstantiate7);

        CupTimes levelinstantiate8 = new CupTimes();
        levelinstantiate8.chapter = 1;
        levelinstantiate8.level = 9;
        levelinstantiate8.cup1time = 10;
        levelinstantiate8.cup2time = 15;
        levelinstantiate8.cup3time = 20;
        levelinstantiate8.maxPlayTime = 45;

        LevelTimesList.Add(levelinstantiate8);

        // Chapter 1 levels 9 and 10 both have maxPlayTime 45, the largest in chapter 1 apart from
        // level 11.
        CupTimes levelinstantiate9 = new CupTimes();
        levelinstantiate9.chapter = 1;
        levelinstantiate9.level = 10;
        levelinstantiate9.cup1time = 10;
        levelinstantiate9.cup2time = 15;
        levelinstantiate9.cup3time = 20;
        levelinstantiate9.maxPlayTime = 45;
		
        LevelTimesList.Add(levelinstantiate9);
		
        // Chapter 1 is the only chapter with an eleventh level. This entry makes GetHighestLEVEL
        // return 11, although chapters 2 to 10 stop at 10. A loop over levels 1 to that value
        // would get zeros from every getter for level 11 in any chapter but 1.
        CupTimes levelinstantiate10 = new CupTimes();
        levelinstantiate10.chapter = 1;
        levelinstantiate10.level = 11;
        levelinstantiate10.cup1time = 10;
        levelinstantiate10.cup2time = 15;
        levelinstantiate10.cup3time = 20;
        levelinstantiate10.maxPlayTime = 4500;
		
        LevelTimesList.Add(levelinstantiate10);

        // Chapter 2 begins here. From this chapter on, cup times drop to 5, 10 and 15 for every
        // level except chapter 2 level 3.
        CupTimes levelinstantiate11 = new CupTimes();
        levelinstantiate11.chapter = 2;
        levelinstantiate11.level = 1;
        levelinstantiate11.cup1time = 5;
        levelinstantiate11.cup2time = 10;
        levelinstantiate11.cup3time = 15;
        levelinstantiate11.maxPlayTime = 20;

        LevelTimesList.Add(levelinstantiate11);

        CupTimes levelinstantiate12 = new CupTimes();
        levelinstantiate12.chapter = 2;
        levelinstantiate12.level = 2;
        levelinstantiate12.cup1time = 5;
        levelinstantiate12.cup2time = 10;
        levelinstantiate12.cup3time = 15;
        levelinstantiate12.maxPlayTime = 35;

        LevelTimesList.Add(levelinstantiate12);

        // Chapter 2 level 3 keeps chapter 1's cup times 10, 15 and 20, and it is the only entry
        // outside chapter 1 to do so. GetCup1Time(2, 3) therefore returns 10, while GetCup1Time(2,
        // 4) returns 5.
        CupTimes levelinstantiate13 = new CupTimes();
        levelinstantiate13.chapter = 2;
        levelinstantiate13.level = 3;
        levelinstantiate13.cup1time = 10;
        levelinstantiate13.cup2time = 15;
        levelinstantiate13.cup3time = 20;
        levelinstantiate13.maxPlayTime = 25;

        LevelTimesList.Add(levelinstantiate13);

        CupTimes levelinstantiate14 = new CupTimes();
        levelinstantiate14.chapter = 2;
        levelinstantiate14.level = 4;
        levelinstantiate14.cup1time = 5;
        levelinstantiate14.cup2time = 10;
        levelinstantiate14.cup3time = 15;
        levelinstantiate14.maxPlayTime = 20;

        LevelTimesList.Add(levelinstantiate14);

        CupTimes levelinstantiate15 = new CupTimes();
        levelinstantiate15.chapter = 2;
        levelinstantiate15.level = 5;
        levelinstantiate15.cup1time = 5;
        levelinstantiate15.cup2time = 10;
        levelinstantiate15.cup3time = 15;
        levelinstantiate15.maxPlayTime = 20;

        LevelTimesList.Add(levelinstantiate15);

        CupTimes levelinstantiate16 = new CupTimes();
        levelinstantiate16.chapter = 2;
        levelinstantiate16.level = 6;
        levelinstantiate16.cup1time = 5;
        levelinstantiate16.cup2time = 10;
        levelinstantiate16.cup3time = 15;
        levelinstantiate16.maxPlayTime = 15;

        LevelTimesList.Add(levelinstantiate16);

        CupTimes levelinstantiate17 = new CupTimes();
        levelinstantiate17.chapter = 2;
        levelinstantiate17.level = 7;
        levelinstantiate17.cup1time = 5;
        levelinstantiate17.cup2time = 10;
        levelinstantiate17.cup3time = 15;
        levelinstantiate17.maxPlayTime = 20;

        LevelTimesList.Add(levelinstantiate17);

        CupTimes levelinstantiate18 = new CupTimes();
        levelinstantiate18.chapter = 2;
        levelinstantiate18.level = 8;
        levelinstantiate18.cup1time = 5;
        levelinstantiate18.cup2time = 10;
        levelinstantiate18.cup3time = 15;
        levelinstantiate18.maxPlayTime = 15;

        LevelTimesList.Add(levelinstantiate18);

        CupTimes levelinstantiate19 = new CupTimes();
        levelinstantiate19.chapter = 2;
        levelinstantiate19.level = 9;
        levelinstantiate19.cup1time = 5;
        levelinstantiate19.cup2time = 10;
        levelinstantiate19.cup3time = 15;
        levelinstantiate19.maxPlayTime = 45;
		
        LevelTimesList.Add(levelinstantiate19);
		
        CupTimes levelinstantiate20 = new CupTimes();
        levelinstantiate20.chapter = 2;
        levelinstantiate20.level = 10;
        levelinstantiate20.cup1time = 5;
        levelinstantiate20.cup2time = 10;
        levelinstantiate20.cup3time = 15;
        levelinstantiate20.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate20);

        // Chapters 3 through 10 each add levels 1 to 10 in ascending order with identical cup
        // times 5, 10 and 15, so within this block only chapter, level and maxPlayTime differ from
        // one entry to the next.
        CupTimes levelinstantiate21 = new CupTimes();
        levelinstantiate21.chapter = 3;
        levelinstantiate21.level = 1;
        levelinstantiate21.cup1time = 5;
        levelinstantiate21.cup2time = 10;
        levelinstantiate21.cup3time = 15;
        levelinstantiate21.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate21);
		
        CupTimes levelinstantiate22 = new CupTimes();
        levelinstantiate22.chapter = 3;
        levelinstantiate22.level = 2;
        levelinstantiate22.cup1time = 5;
        levelinstantiate22.cup2time = 10;
        levelinstantiate22.cup3time = 15;
        levelinstantiate22.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate22);
		
        CupTimes levelinstantiate23 = new CupTimes();
        levelinstantiate23.chapter = 3;
        levelinstantiate23.level = 3;
        levelinstantiate23.cup1time = 5;
        levelinstantiate23.cup2time = 10;
        levelinstantiate23.cup3time = 15;
        levelinstantiate23.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate23);
		
        CupTimes levelinstantiate24 = new CupTimes();
        levelinstantiate24.chapter = 3;
        levelinstantiate24.level = 4;
        levelinstantiate24.cup1time = 5;
        levelinstantiate24.cup2time = 10;
        levelinstantiate24.cup3time = 15;
        levelinstantiate24.maxPlayTime = 10;
		
        LevelTimesList.Add(levelinstantiate24);
		
        CupTimes levelinstantiate25 = new CupTimes();
        levelinstantiate25.chapter = 3;
        levelinstantiate25.level = 5;
        levelinstantiate25.cup1time = 5;
        levelinstantiate25.cup2time = 10;
        levelinstantiate25.cup3time = 15;
        levelinstantiate25.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate25);
		
        CupTimes levelinstantiate26 = new CupTimes();
        levelinstantiate26.chapter = 3;
        levelinstantiate26.level = 6;
        levelinstantiate26.cup1time = 5;
        levelinstantiate26.cup2time = 10;
        levelinstantiate26.cup3time = 15;
        levelinstantiate26.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate26);
		
        CupTimes levelinstantiate27 = new CupTimes();
        levelinstantiate27.chapter = 3;
        levelinstantiate27.level = 7;
        levelinstantiate27.cup1time = 5;
        levelinstantiate27.cup2time = 10;
        levelinstantiate27.cup3time = 15;
        levelinstantiate27.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate27);
		
        CupTimes levelinstantiate28 = new CupTimes();
        levelinstantiate28.chapter = 3;
        levelinstantiate28.level = 8;
        levelinstantiate28.cup1time = 5;
        levelinstantiate28.cup2time = 10;
        levelinstantiate28.cup3time = 15;
        levelinstantiate28.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate28);
		
        CupTimes levelinstantiate29 = new CupTimes();
        levelinstantiate29.chapter = 3;
        levelinstantiate29.level = 9;
        levelinstantiate29.cup1time = 5;
        levelinstantiate29.cup2time = 10;
        levelinstantiate29.cup3time = 15;
        levelinstantiate29.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate29);
		
        CupTimes levelinstantiate30 = new CupTimes();
        levelinstantiate30.chapter = 3;
        levelinstantiate30.level = 10;
        levelinstantiate30.cup1time = 5;
        levelinstantiate30.cup2time = 10;
        levelinstantiate30.cup3time = 15;
        levelinstantiate30.maxPlayTime = 40;
		
        LevelTimesList.Add(levelinstantiate30);

        // Chapter 4. Its maxPlayTime values range from 20 at levels 3 and 5 up to 50 at level 9.
        CupTimes levelinstantiate31 = new CupTimes();
        levelinstantiate31.chapter = 4;
        levelinstantiate31.level = 1;
        levelinstantiate31.cup1time = 5;
        levelinstantiate31.cup2time = 10;
        levelinstantiate31.cup3time = 15;
        levelinstantiate31.maxPlayTime = 40;
		
        LevelTimesList.Add(levelinstantiate31);
		
        CupTimes levelinstantiate32 = new CupTimes();
        levelinstantiate32.chapter = 4;
        levelinstantiate32.level = 2;
        levelinstantiate32.cup1time = 5;
        levelinstantiate32.cup2time = 10;
        levelinstantiate32.cup3time = 15;
        levelinstantiate32.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate32);
		
        CupTimes levelinstantiate33 = new CupTimes();
        levelinstantiate33.chapter = 4;
        levelinstantiate33.level = 3;
        levelinstantiate33.cup1time = 5;
        levelinstantiate33.cup2time = 10;
        levelinstantiate33.cup3time = 15;
        levelinstantiate33.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate33);
		
        CupTimes levelinstantiate34 = new CupTimes();
        levelinstantiate34.chapter = 4;
        levelinstantiate34.level = 4;
        levelinstantiate34.cup1time = 5;
        levelinstantiate34.cup2time = 10;
        levelinstantiate34.cup3time = 15;
        levelinstantiate34.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate34);
		
        CupTimes levelinstantiate35 = new CupTimes();
        levelinstantiate35.chapter = 4;
        levelinstantiate35.level = 5;
        levelinstantiate35.cup1time = 5;
        levelinstantiate35.cup2time = 10;
        levelinstantiate35.cup3time = 15;
        levelinstantiate35.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate35);
		
        CupTimes levelinstantiate36 = new CupTimes();
        levelinstantiate36.chapter = 4;
        levelinstantiate36.level = 6;
        levelinstantiate36.cup1time = 5;
        levelinstantiate36.cup2time = 10;
        levelinstantiate36.cup3time = 15;
        levelinstantiate36.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate36);
		
        CupTimes levelinstantiate37 = new CupTimes();
        levelinstantiate37.chapter = 4;
        levelinstantiate37.level = 7;
        levelinstantiate37.cup1time = 5;
        levelinstantiate37.cup2time = 10;
        levelinstantiate37.cup3time = 15;
        levelinstantiate37.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate37);
		
        CupTimes levelinstantiate38 = new CupTimes();
        levelinstantiate38.chapter = 4;
        levelinstantiate38.level = 8;
        levelinstantiate38.cup1time = 5;
        levelinstantiate38.cup2time = 10;
        levelinstantiate38.cup3time = 15;
        levelinstantiate38.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate38);
		
        CupTimes levelinstantiate39 = new CupTimes();
        levelinstantiate39.chapter = 4;
        levelinstantiate39.level = 9;
        levelinstantiate39.cup1time = 5;
        levelinstantiate39.cup2time = 10;
        levelinstantiate39.cup3time = 15;
        levelinstantiate39.maxPlayTime = 50;
		
        LevelTimesList.Add(levelinstantiate39);
		
        CupTimes levelinstantiate40 = new CupTimes();
        levelinstantiate40.chapter = 4;
        levelinstantiate40.level = 10;
        levelinstantiate40.cup1time = 5;
        levelinstantiate40.cup2time = 10;
        levelinstantiate40.cup3time = 15;
        levelinstantiate40.maxPlayTime = 40;
		
        LevelTimesList.Add(levelinstantiate40);
		
        // Chapter 5. Its maxPlayTime values run from 25 at level 5 up to 90 at level 9, higher
        // than in any other chapter from 2 to 10; GetMaxPlayTime(5, 9) returns 90.
        CupTimes levelinstantiate41 = new CupTimes();
        levelinstantiate41.chapter = 5;
        levelinstantiate41.level = 1;
        levelinstantiate41.cup1time = 5;
        levelinstantiate41.cup2time = 10;
        levelinstantiate41.cup3time = 15;
        levelinstantiate41.maxPlayTime = 40;
		
        LevelTimesList.Add(levelinstantiate41);
		
        CupTimes levelinstantiate42 = new CupTimes();
        levelinstantiate42.chapter = 5;
        levelinstantiate42.level = 2;
        levelinstantiate42.cup1time = 5;
        levelinstantiate42.cup2time = 10;
        levelinstantiate42.cup3time = 15;
        levelinstantiate42.maxPlayTime = 50;
		
        LevelTimesList.Add(levelinstantiate42);
		
        CupTimes levelinstantiate43 = new CupTimes();
        levelinstantiate43.chapter = 5;
        levelinstantiate43.level = 3;
        levelinstantiate43.cup1time = 5;
        levelinstantiate43.cup2time = 10;
        levelinstantiate43.cup3time = 15;
        levelinstantiate43.maxPlayTime = 50;
		
        LevelTimesList.Add(levelinstantiate43);
		
        CupTimes levelinstantiate44 = new CupTimes();
        levelinstantiate44.chapter = 5;
        levelinstantiate44.level = 4;
        levelinstantiate44.cup1time = 5;
        levelinstantiate44.cup2time = 10;
        levelinstantiate44.cup3time = 15;
        levelinstantiate44.maxPlayTime = 50;
		
        LevelTimesList.Add(levelinstantiate44);
		
        CupTimes levelinstantiate45 = new CupTimes();
        levelinstantiate45.chapter = 5;
        levelinstantiate45.level = 5;
        levelinstantiate45.cup1time = 5;
        levelinstantiate45.cup2time = 10;
        levelinstantiate45.cup3time = 15;
        levelinstantiate45.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate45);
		
        CupTimes levelinstantiate46 = new CupTimes();
        levelinstantiate46.chapter = 5;
        levelinstantiate46.level = 6;
        levelinstantiate46.cup1time = 5;
        levelinstantiate46.cup2time = 10;
        levelinstantiate46.cup3time = 15;
        levelinstantiate46.maxPlayTime = 55;
		
        LevelTimesList.Add(levelinstantiate46);
		
        CupTimes levelinstantiate47 = new CupTimes();
        levelinstantiate47.chapter = 5;
        levelinstantiate47.level = 7;
        levelinstantiate47.cup1time = 5;
        levelinstantiate47.cup2time = 10;
        levelinstantiate47.cup3time = 15;
        levelinstantiate47.maxPlayTime = 50;
		
        LevelTimesList.Add(levelinstantiate47);
		
        CupTimes levelinstantiate48 = new CupTimes();
        levelinstantiate48.chapter = 5;
        levelinstantiate48.level = 8;
        levelinstantiate48.cup1time = 5;
        levelinstantiate48.cup2time = 10;
        levelinstantiate48.cup3time = 15;
        levelinstantiate48.maxPlayTime = 65;
		
        LevelTimesList.Add(levelinstantiate48);
		
        CupTimes levelinstantiate49 = new CupTimes();
        levelinstantiate49.chapter = 5;
        levelinstantiate49.level = 9;
        levelinstantiate49.cup1time = 5;
        levelinstantiate49.cup2time = 10;
        levelinstantiate49.cup3time = 15;
        levelinstantiate49.maxPlayTime = 90;
		
        LevelTimesList.Add(levelinstantiate49);
		
        CupTimes levelinstantiate50 = new CupTimes();
        levelinstantiate50.chapter = 5;
        levelinstantiate50.level = 10;
        levelinstantiate50.cup1time = 5;
        levelinstantiate50.cup2time = 10;
        levelinstantiate50.cup3time = 15;
        levelinstantiate50.maxPlayTime = 80;
		
        LevelTimesList.Add(levelinstantiate50);

        // Chapter 6. Its maxPlayTime values go from 20 at levels 2 and 8 to 55 at level 10.
        CupTimes levelinstantiate51 = new CupTimes();
        levelinstantiate51.chapter = 6;
        levelinstantiate51.level = 1;
        levelinstantiate51.cup1time = 5;
        levelinstantiate51.cup2time = 10;
        levelinstantiate51.cup3time = 15;
        levelinstantiate51.maxPlayTime = 45;
		
        LevelTimesList.Add(levelinstantiate51);
		
        CupTimes levelinstantiate52 = new CupTimes();
        levelinstantiate52.chapter = 6;
        levelinstantiate52.level = 2;
        levelinstantiate52.cup1time = 5;
        levelinstantiate52.cup2time = 10;
        levelinstantiate52.cup3time = 15;
        levelinstantiate52.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate52);
		
        CupTimes levelinstantiate53 = new CupTimes();
        levelinstantiate53.chapter = 6;
        levelinstantiate53.level = 3;
        levelinstantiate53.cup1time = 5;
        levelinstantiate53.cup2time = 10;
        levelinstantiate53.cup3time = 15;
        levelinstantiate53.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate53);
		
        CupTimes levelinstantiate54 = new CupTimes();
        levelinstantiate54.chapter = 6;
        levelinstantiate54.level = 4;
        levelinstantiate54.cup1time = 5;
        levelinstantiate54.cup2time = 10;
        levelinstantiate54.cup3time = 15;
        levelinstantiate54.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate54);
		
        CupTimes levelinstantiate55 = new CupTimes();
        levelinstantiate55.chapter = 6;
        levelinstantiate55.level = 5;
        levelinstantiate55.cup1time = 5;
        levelinstantiate55.cup2time = 10;
        levelinstantiate55.cup3time = 15;
        levelinstantiate55.maxPlayTime = 45;
		
        LevelTimesList.Add(levelinstantiate55);
		
        CupTimes levelinstantiate56 = new CupTimes();
        levelinstantiate56.chapter = 6;
        levelinstantiate56.level = 6;
        levelinstantiate56.cup1time = 5;
        levelinstantiate56.cup2time = 10;
        levelinstantiate56.cup3time = 15;
        levelinstantiate56.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate56);
		
        CupTimes levelinstantiate57 = new CupTimes();
        levelinstantiate57.chapter = 6;
        levelinstantiate57.level = 7;
        levelinstantiate57.cup1time = 5;
        levelinstantiate57.cup2time = 10;
        levelinstantiate57.cup3time = 15;
        levelinstantiate57.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate57);
		
        CupTimes levelinstantiate58 = new CupTimes();
        levelinstantiate58.chapter = 6;
        levelinstantiate58.level = 8;
        levelinstantiate58.cup1time = 5;
        levelinstantiate58.cup2time = 10;
        levelinstantiate58.cup3time = 15;
        levelinstantiate58.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate58);
		
        CupTimes levelinstantiate59 = new CupTimes();
        levelinstantiate59.chapter = 6;
        levelinstantiate59.level = 9;
        levelinstantiate59.cup1time = 5;
        levelinstantiate59.cup2time = 10;
        levelinstantiate59.cup3time = 15;
        levelinstantiate59.maxPlayTime = 45;
		
        LevelTimesList.Add(levelinstantiate59);
		
        CupTimes levelinstantiate60 = new CupTimes();
        levelinstantiate60.chapter = 6;
        levelinstantiate60.level = 10;
        levelinstantiate60.cup1time = 5;
        levelinstantiate60.cup2time = 10;
        levelinstantiate60.cup3time = 15;
        levelinstantiate60.maxPlayTime = 55;
		
        LevelTimesList.Add(levelinstantiate60);
		
        // Chapter 7, levels 1 to 10, with maxPlayTime between 20 and 40.
        CupTimes levelinstantiate61 = new CupTimes();
        levelinstantiate61.chapter = 7;
        levelinstantiate61.level = 1;
        levelinstantiate61.cup1time = 5;
        levelinstantiate61.cup2time = 10;
        levelinstantiate61.cup3time = 15;
        levelinstantiate61.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate61);
		
        CupTimes levelinstantiate62 = new CupTimes();
        levelinstantiate62.chapter = 7;
        levelinstantiate62.level = 2;
        levelinstantiate62.cup1time = 5;
        levelinstantiate62.cup2time = 10;
        levelinstantiate62.cup3time = 15;
        levelinstantiate62.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate62);
		
        CupTimes levelinstantiate63 = new CupTimes();
        levelinstantiate63.chapter = 7;
        levelinstantiate63.level = 3;
        levelinstantiate63.cup1time = 5;
        levelinstantiate63.cup2time = 10;
        levelinstantiate63.cup3time = 15;
        levelinstantiate63.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate63);
		
        CupTimes levelinstantiate64 = new CupTimes();
        levelinstantiate64.chapter = 7;
        levelinstantiate64.level = 4;
        levelinstantiate64.cup1time = 5;
        levelinstantiate64.cup2time = 10;
        levelinstantiate64.cup3time = 15;
        levelinstantiate64.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate64);
		
        CupTimes levelinstantiate65 = new CupTimes();
        levelinstantiate65.chapter = 7;
        levelinstantiate65.level = 5;
        levelinstantiate65.cup1time = 5;
        levelinstantiate65.cup2time = 10;
        levelinstantiate65.cup3time = 15;
        levelinstantiate65.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate65);
		
        CupTimes levelinstantiate66 = new CupTimes();
        levelinstantiate66.chapter = 7;
        levelinstantiate66.level = 6;
        levelinstantiate66.cup1time = 5;
        levelinstantiate66.cup2time = 10;
        levelinstantiate66.cup3time = 15;
        levelinstantiate66.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate66);
		
        CupTimes levelinstantiate67 = new CupTimes();
        levelinstantiate67.chapter = 7;
        levelinstantiate67.level = 7;
        levelinstantiate67.cup1time = 5;
        levelinstantiate67.cup2time = 10;
        levelinstantiate67.cup3time = 15;
        levelinstantiate67.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate67);
		
        CupTimes levelinstantiate68 = new CupTimes();
        levelinstantiate68.chapter = 7;
        levelinstantiate68.level = 8;
        levelinstantiate68.cup1time = 5;
        levelinstantiate68.cup2time = 10;
        levelinstantiate68.cup3time = 15;
        levelinstantiate68.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate68);
		
        CupTimes levelinstantiate69 = new CupTimes();
        levelinstantiate69.chapter = 7;
        levelinstantiate69.level = 9;
        levelinstantiate69.cup1time = 5;
        levelinstantiate69.cup2time = 10;
        levelinstantiate69.cup3time = 15;
        levelinstantiate69.maxPlayTime = 40;
		
        LevelTimesList.Add(levelinstantiate69);
		
        CupTimes levelinstantiate70 = new CupTimes();
        levelinstantiate70.chapter = 7;
        levelinstantiate70.level = 10;
        levelinstantiate70.cup1time = 5;
        levelinstantiate70.cup2time = 10;
        levelinstantiate70.cup3time = 15;
        levelinstantiate70.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate70);

        // Chapter 8. Its level 6 shares the smallest maxPlayTime in the table, 10, with chapter 3
        // level 4 and chapter 10 level 1.
        CupTimes levelinstantiate71 = new CupTimes();
        levelinstantiate71.chapter = 8;
        levelinstantiate71.level = 1;
        levelinstantiate71.cup1time = 5;
        levelinstantiate71.cup2time = 10;
        levelinstantiate71.cup3time = 15;
        levelinstantiate71.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate71);
		
        CupTimes levelinstantiate72 = new CupTimes();
        levelinstantiate72.chapter = 8;
        levelinstantiate72.level = 2;
        levelinstantiate72.cup1time = 5;
        levelinstantiate72.cup2time = 10;
        levelinstantiate72.cup3time = 15;
        levelinstantiate72.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate72);
		
        CupTimes levelinstantiate73 = new CupTimes();
        levelinstantiate73.chapter = 8;
        levelinstantiate73.level = 3;
        levelinstantiate73.cup1time = 5;
        levelinstantiate73.cup2time = 10;
        levelinstantiate73.cup3time = 15;
        levelinstantiate73.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate73);
		
        CupTimes levelinstantiate74 = new CupTimes();
        levelinstantiate74.chapter = 8;
        levelinstantiate74.level = 4;
        levelinstantiate74.cup1time = 5;
        levelinstantiate74.cup2time = 10;
        levelinstantiate74.cup3time = 15;
        levelinstantiate74.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate74);
		
        CupTimes levelinstantiate75 = new CupTimes();
        levelinstantiate75.chapter = 8;
        levelinstantiate75.level = 5;
        levelinstantiate75.cup1time = 5;
        levelinstantiate75.cup2time = 10;
        levelinstantiate75.cup3time = 15;
        levelinstantiate75.maxPlayTime = 15;
		
        LevelTimesList.Add(levelinstantiate75);
		
        CupTimes levelinstantiate76 = new CupTimes();
        levelinstantiate76.chapter = 8;
        levelinstantiate76.level = 6;
        levelinstantiate76.cup1time = 5;
        levelinstantiate76.cup2time = 10;
        levelinstantiate76.cup3time = 15;
        levelinstantiate76.maxPlayTime = 10;
		
        LevelTimesList.Add(levelinstantiate76);
		
        CupTimes levelinstantiate77 = new CupTimes();
        levelinstantiate77.chapter = 8;
        levelinstantiate77.level = 7;
        levelinstantiate77.cup1time = 5;
        levelinstantiate77.cup2time = 10;
        levelinstantiate77.cup3time = 15;
        levelinstantiate77.maxPlayTime = 15;
		
        LevelTimesList.Add(levelinstantiate77);
		
        CupTimes levelinstantiate78 = new CupTimes();
        levelinstantiate78.chapter = 8;
        levelinstantiate78.level = 8;
        levelinstantiate78.cup1time = 5;
        levelinstantiate78.cup2time = 10;
        levelinstantiate78.cup3time = 15;
        levelinstantiate78.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate78);
		
        CupTimes levelinstantiate79 = new CupTimes();
        levelinstantiate79.chapter = 8;
        levelinstantiate79.level = 9;
        levelinstantiate79.cup1time = 5;
        levelinstantiate79.cup2time = 10;
        levelinstantiate79.cup3time = 15;
        levelinstantiate79.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate79);
		
        CupTimes levelinstantiate80 = new CupTimes();
        levelinstantiate80.chapter = 8;
        levelinstantiate80.level = 10;
        levelinstantiate80.cup1time = 5;
        levelinstantiate80.cup2time = 10;
        levelinstantiate80.cup3time = 15;
        levelinstantiate80.maxPlayTime = 75;
		
        LevelTimesList.Add(levelinstantiate80);

        // Chapter 9. Its maxPlayTime runs from 15 at level 5 to 60 at level 10.
        CupTimes levelinstantiate81 = new CupTimes();
        levelinstantiate81.chapter = 9;
        levelinstantiate81.level = 1;
        levelinstantiate81.cup1time = 5;
        levelinstantiate81.cup2time = 10;
        levelinstantiate81.cup3time = 15;
        levelinstantiate81.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate81);
		
        CupTimes levelinstantiate82 = new CupTimes();
        levelinstantiate82.chapter = 9;
        levelinstantiate82.level = 2;
        levelinstantiate82.cup1time = 5;
        levelinstantiate82.cup2time = 10;
        levelinstantiate82.cup3time = 15;
        levelinstantiate82.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate82);
		
        CupTimes levelinstantiate83 = new CupTimes();
        levelinstantiate83.chapter = 9;
        levelinstantiate83.level = 3;
        levelinstantiate83.cup1time = 5;
        levelinstantiate83.cup2time = 10;
        levelinstantiate83.cup3time = 15;
        levelinstantiate83.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate83);
		
        CupTimes levelinstantiate84 = new CupTimes();
        levelinstantiate84.chapter = 9;
        levelinstantiate84.level = 4;
        levelinstantiate84.cup1time = 5;
        levelinstantiate84.cup2time = 10;
        levelinstantiate84.cup3time = 15;
        levelinstantiate84.maxPlayTime = 50;
		
        LevelTimesList.Add(levelinstantiate84);
		
        CupTimes levelinstantiate85 = new CupTimes();
        levelinstantiate85.chapter = 9;
        levelinstantiate85.level = 5;
        levelinstantiate85.cup1time = 5;
        levelinstantiate85.cup2time = 10;
        levelinstantiate85.cup3time = 15;
        levelinstantiate85.maxPlayTime = 15;
		
        LevelTimesList.Add(levelinstantiate85);
		
        CupTimes levelinstantiate86 = new CupTimes();
        levelinstantiate86.chapter = 9;
        levelinstantiate86.level = 6;
        levelinstantiate86.cup1time = 5;
        levelinstantiate86.cup2time = 10;
        levelinstantiate86.cup3time = 15;
        levelinstantiate86.maxPlayTime = 30;
		
        LevelTimesList.Add(levelinstantiate86);
		
        CupTimes levelinstantiate87 = new CupTimes();
        levelinstantiate87.chapter = 9;
        levelinstantiate87.level = 7;
        levelinstantiate87.cup1time = 5;
        levelinstantiate87.cup2time = 10;
        levelinstantiate87.cup3time = 15;
        levelinstantiate87.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate87);
		
        CupTimes levelinstantiate88 = new CupTimes();
        levelinstantiate88.chapter = 9;
        levelinstantiate88.level = 8;
        levelinstantiate88.cup1time = 5;
        levelinstantiate88.cup2time = 10;
        levelinstantiate88.cup3time = 15;
        levelinstantiate88.maxPlayTime = 50;
		
        LevelTimesList.Add(levelinstantiate88);
		
        CupTimes levelinstantiate89 = new CupTimes();
        levelinstantiate89.chapter = 9;
        levelinstantiate89.level = 9;
        levelinstantiate89.cup1time = 5;
        levelinstantiate89.cup2time = 10;
        levelinstantiate89.cup3time = 15;
        levelinstantiate89.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate89);
		
        CupTimes levelinstantiate90 = new CupTimes();
        levelinstantiate90.chapter = 9;
        levelinstantiate90.level = 10;
        levelinstantiate90.cup1time = 5;
        levelinstantiate90.cup2time = 10;
        levelinstantiate90.cup3time = 15;
        levelinstantiate90.maxPlayTime = 60;
		
        LevelTimesList.Add(levelinstantiate90);

        // Chapter 10 is the last and highest chapter in the table, and 10 is the value
        // GetHighestCHAPTER returns. Adding chapter 11 entries after this block would raise that
        // result with no other change.
        CupTimes levelinstantiate91 = new CupTimes();
        levelinstantiate91.chapter = 10;
        levelinstantiate91.level = 1;
        levelinstantiate91.cup1time = 5;
        levelinstantiate91.cup2time = 10;
        levelinstantiate91.cup3time = 15;
        levelinstantiate91.maxPlayTime = 10;
		
        LevelTimesList.Add(levelinstantiate91);
		
        CupTimes levelinstantiate92 = new CupTimes();
        levelinstantiate92.chapter = 10;
        levelinstantiate92.level = 2;
        levelinstantiate92.cup1time = 5;
        levelinstantiate92.cup2time = 10;
        levelinstantiate92.cup3time = 15;
        levelinstantiate92.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate92);
		
        CupTimes levelinstantiate93 = new CupTimes();
        levelinstantiate93.chapter = 10;
        levelinstantiate93.level = 3;
        levelinstantiate93.cup1time = 5;
        levelinstantiate93.cup2time = 10;
        levelinstantiate93.cup3time = 15;
        levelinstantiate93.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate93);
		
        CupTimes levelinstantiate94 = new CupTimes();
        levelinstantiate94.chapter = 10;
        levelinstantiate94.level = 4;
        levelinstantiate94.cup1time = 5;
        levelinstantiate94.cup2time = 10;
        levelinstantiate94.cup3time = 15;
        levelinstantiate94.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate94);
		
        CupTimes levelinstantiate95 = new CupTimes();
        levelinstantiate95.chapter = 10;
        levelinstantiate95.level = 5;
        levelinstantiate95.cup1time = 5;
        levelinstantiate95.cup2time = 10;
        levelinstantiate95.cup3time = 15;
        levelinstantiate95.maxPlayTime = 50;
		
        LevelTimesList.Add(levelinstantiate95);
		
        CupTimes levelinstantiate96 = new CupTimes();
        levelinstantiate96.chapter = 10;
        levelinstantiate96.level = 6;
        levelinstantiate96.cup1time = 5;
        levelinstantiate96.cup2time = 10;
        levelinstantiate96.cup3time = 15;
        levelinstantiate96.maxPlayTime = 20;
		
        LevelTimesList.Add(levelinstantiate96);
		
        CupTimes levelinstantiate97 = new CupTimes();
        levelinstantiate97.chapter = 10;
        levelinstantiate97.level = 7;
        levelinstantiate97.cup1time = 5;
        levelinstantiate97.cup2time = 10;
        levelinstantiate97.cup3time = 15;
        levelinstantiate97.maxPlayTime = 25;
		
        LevelTimesList.Add(levelinstantiate97);
		
        CupTimes levelinstantiate98 = new CupTimes();
        levelinstantiate98.chapter = 10;
        levelinstantiate98.level = 8;
        levelinstantiate98.cup1time = 5;
        levelinstantiate98.cup2time = 10;
        levelinstantiate98.cup3time = 15;
        levelinstantiate98.maxPlayTime = 15;
		
        LevelTimesList.Add(levelinstantiate98);
		
        CupTimes levelinstantiate99 = new CupTimes();
        levelinstantiate99.chapter = 10;
        levelinstantiate99.level = 9;
        levelinstantiate99.cup1time = 5;
        levelinstantiate99.cup2time = 10;
        levelinstantiate99.cup3time = 15;
        levelinstantiate99.maxPlayTime = 35;
		
        LevelTimesList.Add(levelinstantiate99);
		
        CupTimes levelinstantiate100 = new CupTimes();
        levelinstantiate100.chapter = 10;
        levelinstantiate100.level = 10;
        levelinstantiate100.cup1time = 5;
        levelinstantiate100.cup2time = 10;
        levelinstantiate100.cup3time = 15;
        levelinstantiate100.maxPlayTime = 40;
		
        // After this Add the list holds 101 entries, ordered by chapter and then level: 11 for
        // chapter 1 and 10 each for chapters 2 to 10. Later entries take longer to find, since
        // every lookup scans from the front; chapter 10 level 10 needs all 101 comparisons, as
        // does any pair that is not found.
        LevelTimesList.Add(levelinstantiate100);
	}

	/// <summary>
	/// Returns the full entry for a chapter-level pair, so a caller needing several times gets them
	/// from one scan instead of calling the four single-value getters. The result is a copy of the
	/// stored struct, so changing it does not change the table. Example: GetAllLevelTimes(2, 3)
	/// scans past chapter 1's 11 entries and chapter 2's first two. It then returns cups 10, 15 and
	/// 20 with maxPlayTime 25.
	/// </summary>
	public static CupTimes GetAllLevelTimes(int _chapter, int _level)//this is the only function you ever need
	{
		//find the players chapter time and level
		foreach (CupTimes levelsInList in LevelTimesList)
		{
			// Both fields must match. Testing level alone would always return the chapter 1 entry
			// for that level, since chapter 1 is scanned first.
			if(levelsInList.chapter == _chapter && levelsInList.level == _level)
			{
				//double check if thats the right level
				return levelsInList;
			}
		}
		// Reached when no entry matches. That covers an unknown chapter such as 11, a level such
		// as 11 in chapter 2, and any pair while the list is still empty before Awake. Since no
		// stored entry has chapter 0, callers can test chapter for 0 to tell a miss from a hit.
		CupTimes tempLevel = new CupTimes();//if nothing found, send zero
		// Chapter and level are set to 0 rather than to the requested pair, so the result does not
		// say which pair was asked for; a caller reporting a miss must keep its own arguments.
		tempLevel.chapter = 0;
		tempLevel.level = 0;
		tempLevel.cup1time = 0;
		tempLevel.cup2time = 0;
		tempLevel.cup3time = 0;
		tempLevel.maxPlayTime = 0;
		// Every field of this result is 0, so a caller that reads a time from it without checking
		// gets 0 rather than an exception.
		return tempLevel;
	}

	/// <summary>
	/// Returns only cup1time, using the same first-match scan. The other single-value getters
	/// repeat this loop for their own field. Example: GetCup1Time(1, 1) returns 10, and
	/// GetCup1Time(3, 4) returns 5.
	/// </summary>
	public static int GetCup1Time (int _chapter, int _level)
	{
		//find the players chapter time and level
		foreach (CupTimes levelsInList in LevelTimesList)
		{
			// Same two-field match as in GetAllLevelTimes. A change to the matching rule has to be
			// made in all five lookup methods to keep their answers consistent.
			if (levelsInList.chapter == _chapter && levelsInList.level == _level)
			{
				//double check if thats the right level
				return levelsInList.cup1time;
			}
		}
		// No stored cup1time is 0, so a result of 0 always means the pair was not found or Awake
		// has not filled the list yet.
		return 0;
	}
	/// <summary>
	/// Returns cup2time by the same scan. Example: GetCup2Time(1, 1) returns 20, GetCup2Time(2, 3)
	/// returns 15, and GetCup2Time(4, 7) returns 10.
	/// </summary>
	public static int GetCup2Time (int _chapter, int _level)
	{
		//find the players chapter time and level
		foreach (CupTimes levelsInList in LevelTimesList)
		{
			if (levelsInList.chapter == _chapter && levelsInList.level == _level)
			{
				//double check if thats the right level
				return levelsInList.cup2time;
			}
		}
		// Not-found result, 0 as in GetCup1Time. Stored cup2time values are at least 10, so 0
		// cannot be confused with a real entry.
		return 0;
	}
	/// <summary>
	/// Returns cup3time, the largest of the three cup values. Example: GetCup3Time(1, 1) returns
	/// 30, GetCup3Time(1, 2) returns 20, and GetCup3Time(6, 1) returns 15.
	/// </summary>
	public static int GetCup3Time (int _chapter, int _level)
	{
		//find the players chapter time and level
		foreach (CupTimes levelsInList in LevelTimesList)
		{
			if (levelsInList.chapter == _chapter && levelsInList.level == _level)
			{
				//double check if thats the right level
				return levelsInList.cup3time;
			}
		}
		// Not-found result. Stored cup3time values are at least 15, so 0 here only ever means a
		// miss or an empty list.
		return 0;
	}
	/// <summary>
	/// Returns maxPlayTime for the pair by the same first-match scan. Example: GetMaxPlayTime(5, 9)
	/// returns 90, and GetMaxPlayTime(3, 4) returns 10.
	/// </summary>
	public static int GetMaxPlayTime (int _chapter, int _level)
	{
		//find the players chapter time and level
		foreach (CupTimes levelsInList in LevelTimesList)
		{
			if (levelsInList.chapter == _chapter && levelsInList.level == _level)
			{
				//double check if thats the right level
				return levelsInList.maxPlayTime;
			}
		}
		// Not-found result. The smallest stored maxPlayTime is 10, so 0 never comes from a stored
		// entry.
		return 0;
	}

	/// <summary>
	/// Walks every entry and keeps the largest chapter seen instead of reading the last entry, so
	/// the result does not depend on list order. For this table it returns 10.
	/// </summary>
	public static int GetHighestCHAPTER()
	{
		// Starting at 0 means an empty list, as before any Awake, returns 0.
		int chapter = 0;
		foreach(CupTimes levelsInList in LevelTimesList)
		{
			if(levelsInList.chapter > chapter)
			{
				// The strict greater-than keeps the first maximum found; this makes no difference
				// to the result, since only the number is returned.
				chapter = levelsInList.chapter;
			}
		}
		return chapter;
	}

	/// <summary>
	/// Finds the largest level across all chapters, not within one chapter. Chapter 1's level 11
	/// makes the result 11, although chapters 2 to 10 end at level 10. Using it as the level count
	/// of any other chapter would include a level 11 for which every getter returns 0.
	/// </summary>
	public static int GetHighestLEVEL()
	{
		// Starts at 0, so an empty list yields 0, the same as GetHighestCHAPTER.
		int level = 0;
		foreach(CupTimes levelsInList in LevelTimesList)
		{
			if(levelsInList.level > level)
			{
				// Levels from every chapter are compared in one pass, so chapter 1's level 11 wins
				// over the level 10 that ends every other chapter.
				level = levelsInList.level;
			}
		}
		// Returns 11 for the current table; the result rises only if some chapter gets a level
		// above 11.
		return level;

	}
}
