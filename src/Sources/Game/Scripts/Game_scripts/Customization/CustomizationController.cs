/*
 * Dresses PlayerAppearance objects in team kits or costumes. For each player it builds body, head
 * and hair sprites, then asks the player to apply them. The own team's outfit and the enemy's
 * outfit live in static fields of GameController, so they outlive this object. Awake builds
 * TrikotTable, a team-by-team matrix marking which home kits clash. The bulk methods find players
 * with FindObjectsOfType and use each player's position in that array as its face and hair
 * variant.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomizationController : Singleton<CustomizationController> {

	public enum Outfit {
		DEFAULT,
		SECOND,
		HAWAII,
		SUIT,
		BUNNY,
		OKTOBERFEST,
		HELLOWEEN_JACKOLANTERN,
		HELLOWEEN_MUMMY,
		HELLOWEEN_SKELETON
	}

	/// <summary>
	/// Numbering starts at 1, which is why ApplyOutfit reads kit arrays at team - 1.
	/// </summary>
	public enum TeamID {
		BRA = 1, GER, ARG, ITA, ENG, FRA, NED, ESP, POR, USA, RUS, JPN, CHI, COL, URU, ECU,
		BEL, GRE, CRO, SUI, MEX, CRC, HON, AUS, KOR, ALG, GHA, CMR, NGA, CIV, IRN, BHI
	}

	// Main colour of each team's home kit, in TeamID order (0 white, 1 yellow, 2 sky blue, 3 blue, 4 red, 5 orange, 6 green): kits of one colour clash.
	private static readonly int[] homeKitColours = {
		1, 0, 2, 3, 0, 3, 5, 4, 4, 0, 4, 3, 4, 1, 2, 1,
		4, 0, 4, 4, 6, 4, 0, 1, 4, 0, 0, 6, 6, 5, 0, 3
	};

	// The body sprites of the teams' kits, in TeamID order.
	[SerializeField] private Sprite[] homeKits;
	[SerializeField] private Sprite[] awayKits;
	// Indexed by Outfit (the costumes from HAWAII on): the costume's body, and its head where it covers face and hair.
	[SerializeField] private Sprite[] outfitBodies;
	[SerializeField] private Sprite[] outfitHeads;
	// By player variant.
	[SerializeField] private Sprite[] faces;
	[SerializeField] private Sprite[] hairs;

	public Table<bool> TrikotTable { get; private set; }

	/// <summary>
	/// Reads GameController's static field, so it returns the value set by SetMyTeamOutfit.
	/// </summary>
	public Outfit myTeamOutfit { get { return GameController.myTeamOutfit; } }

	void Awake() {
		// Row and column i stand for TeamID i + 1. The diagonal is always true. For example, GER
		// (index 1, colour 0) and ENG (index 4, colour 0) clash.
		bool[,] clashes = new bool[homeKitColours.Length, homeKitColours.Length];
		for (int i = 0; i < homeKitColours.Length; i++) {
			for (int j = 0; j < homeKitColours.Length; j++) {
				clashes[i, j] = homeKitColours[i] == homeKitColours[j];
			}
		}
		TrikotTable = new Table<bool>(clashes);
	}

	public void SetMyTeamOutfit(Outfit outfit) {
		GameController.myTeamOutfit = outfit;
	}

	public void SetEnemyTeamOutfit(Outfit outfit) {
		GameController.enemyTeamOutfit = outfit;
	}

	// Dresses the players of the own team in its chosen outfit, or in its home kit.
	public void ReapplyCurrentTeam(bool withOutfit, bool isHD = false) {
		// Non-NORMAL players keep their look. A player's variant is its index in this array, so it
		// depends on the order Unity returns.
		PlayerAppearance[] players = FindObjectsOfType<PlayerAppearance>();
		for (int i = 0; i < players.Length; i++) {
			if (players[i].playerType == PlayerAppearance.PlayerType.NORMAL) {
				// When withOutfit is false, the home kit is used instead of the chosen outfit.
				ApplyOutfit(players[i], GameController.instance.currentTeam, i, withOutfit ? myTeamOutfit : Outfit.DEFAULT, isHD);
			}
		}
	}

	public void ApplyAppeareanceToAllPlayers(int playerTeam, int enemyTeam, bool isHD) {
		PlayerAppearance[] players = FindObjectsOfType<PlayerAppearance>();
		for (int i = 0; i < players.Length; i++) {
			if (players[i].playerType == PlayerAppearance.PlayerType.NORMAL) {
				// NORMAL players get playerTeam in the own outfit; every other player type gets
				// enemyTeam in the enemy outfit.
				ApplyOutfit(players[i], playerTeam, i, myTeamOutfit, isHD);
			} else {
				ApplyOutfit(players[i], enemyTeam, i, GameController.enemyTeamOutfit, isHD);
			}
		}
	}

	public void ApplyOutfitToFirstPlayerWithTag(string tag, int team, int variant, Outfit outfit, bool includeInactive, bool isHD) {
		// Only root transforms are searched, and FindObjectsOfType skips inactive objects, so an
		// inactive root is never searched, whatever includeInactive says.
		foreach (Transform root in FindObjectsOfType<Transform>()) {
			if (root.parent != null) continue;
			foreach (PlayerAppearance player in root.GetComponentsInChildren<PlayerAppearance>(includeInactive)) {
				if (player.CompareTag(tag)) {
					ApplyOutfit(player, team, variant, outfit, isHD);
					// Stops at the first match, so at most one player changes.
					return;
				}
			}
		}
	}

	private void ApplyOutfit(PlayerAppearance player, int team, int variant, Outfit outfit, bool isHD) {
		Sprite body;
		switch (outfit) {
			case Outfit.DEFAULT: body = homeKits[team - 1]; break;
			case Outfit.SECOND: body = awayKits[team - 1]; break;
			// Costumes index the array by their enum value: HAWAII (2) reads outfitBodies[2], and
			// entries 0 and 1 are never read.
			default: body = outfitBodies[(int)outfit]; break;
		}
		// DEFAULT and SECOND never get a costume head, so those players always show a face.
		Sprite costumeHead = outfit > Outfit.SECOND ? outfitHeads[(int)outfit] : null;
		// Wraps the index: with 4 faces, the fifth player (variant 4) gets variant 0.
		variant %= faces.Length;

		Dictionary<CustomizableType, CustomizationInfo> content = new Dictionary<CustomizableType, CustomizationInfo>();
		content.Add(CustomizableType.BODY, new CustomizationInfo(body, isHD));
		content.Add(CustomizableType.HEAD, new CustomizationInfo(costumeHead != null ? costumeHead : faces[variant], isHD));
		// The third argument is false when a costume head replaces the face.
		content.Add(CustomizableType.HAIR, new CustomizationInfo(hairs[variant], isHD, costumeHead == null));

		player.customizationData = new CustomizationData(content);
		// Skin colour is the wrapped variant, so it stays consistent with the face and hair chosen
		// above.
		player.customizationData.skinColor = variant;
		player.ApplyCostumization();
	}
}
