/*
 * Builds a table of WeaponProperty from a text file read line by line through
 * DataParser.parseText. Each line that contains the flag text starts a new row, and each other
 * line adds one entry to the last row. parse clears the shared static list first, so two parses
 * must not overlap.
 */
using System.Collections.Generic;
using System;

public class WeaponDataParser {
	private static string flagName = "gun";
	private static List<List<WeaponProperty>> weaponDataList = new List<List<WeaponProperty>>();

	private static void deserialize(string line) {
		// Lines of zero or one character, such as blank lines, are skipped.
		if (line.Length > 1) {
			// Contains matches anywhere in the line, so a data line holding the flag text also
			// starts a new row.
			if (line.Contains(flagName)) {
				if(weaponDataList.Count!=0) {
					onEndWeapon();
				}
				weaponDataList.Add(new List<WeaponProperty>());
			} else {
				parseWeaponLine(ref line);
			}
		}
	}

	private static void onEndWeapon() {
	}

	public static WeaponProperty[,] parse(string fileName, string _flagName) {
		weaponDataList.Clear();
		flagName = _flagName;
		DataParser.parseText(fileName, deserialize);
		onEndWeapon();
		return DataParser.convert2DList2Array (weaponDataList);
	}

	private static void parseWeaponLine(ref string line) {
		var weaponProperty = new WeaponProperty();
		// A flag line must come first; otherwise Count-1 is -1 and the indexing throws.
		weaponDataList[weaponDataList.Count-1].Add(weaponProperty);
		// With "5#30#10#0#100#0.1#0.9#1", amounts is 5, magazineSize 30, damage 10 and controlTime
		// 1; fewer than eight fields throws, and extra fields are ignored.
		var result = line.Split('#');

		weaponProperty.amounts = int.Parse(result[0]);
		weaponProperty.magazineSize = DataParser.parseFloat(result[1]);
		weaponProperty.damage = DataParser.parseFloat(result[2]);
		weaponProperty.damgeRadius = DataParser.parseFloat(result[3]);
		weaponProperty.attackRange = DataParser.parseFloat(result[4]);
		weaponProperty.rate = DataParser.parseFloat(result[5]);
		weaponProperty.accuracy = DataParser.parseFloat(result[6]);
		weaponProperty.controlTime = DataParser.parseFloat(result[7]);
	}
}
