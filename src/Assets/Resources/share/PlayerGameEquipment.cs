/*
 * Static configuration and helpers for equipping items on a player. Most fields are feature
 * switches, numeric type codes, lookup strings and cheat-code/item-name pairs. The methods work on
 * a flat JSON object or its dictionary whose values are equipment names: they look up equipment
 * under a player object, blank entries by value or key, and spawn or remove equipment children so
 * the hierarchy matches the dictionary. The blanking methods share the keyD/valueD buffer, which
 * has to be filled and applied in the order initDestroyer, updateDestroyer, commitDestroyer.
 * summonEquipment and playerGenerator read prefabs from the shared Equipment array and reuse the
 * static target enumerator.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using System.Collections.Generic;



/// <summary>
/// Holds only static members, so every flag, buffer and enumerator below is shared by all callers.
/// </summary>
public class nydusworm{


/*
	define global setting for equipment and player; 
	if true , player equipment will run and be test that someone's wearing the body etc.
*/

	public static bool scrPlayerEquipmentmaster = true;

	public static bool scrPlayerGeneratorBug = false;

	/// <summary>
	/// Static initializers run once, top to bottom, so these derived flags copy the master flag's
	/// value when the type is first used; changing scrPlayerEquipmentmaster later does not change
	/// them.
	/// </summary>
	public static bool scrPlayerEquipment = scrPlayerEquipmentmaster;
	public static bool scrPlayerEquipmentInventorySystem = scrPlayerEquipmentmaster;
	public static bool scrCharacter = scrPlayerEquipmentmaster;
	public static bool scrCharacterSetting = scrCharacter;

	public static bool scrPlayerGeneratorInPlayer = scrCharacter;
	public static bool scrPlayerEquipmentTester = false;


/*
	JSON SETTING
*/


public static bool scrEquipDestroyer = scrPlayerEquipmentmaster;
public static bool scrPlayerGenerator = scrPlayerEquipmentmaster;
public static bool scrPlayerGeneratorError = scrPlayerEquipmentmaster;
public static bool scrPlayerUpdateIcon = scrPlayerEquipmentmaster;
public static bool scrTouchMode = scrPlayerEquipmentmaster;

public static bool scrJsonActivate = scrPlayerEquipmentmaster;
public static bool scrJsonMode = scrJsonActivate;
public static bool scrJsonModeBannedUpdate = scrJsonActivate;


	/// <summary>
	/// Values repeat across the groups below (1 is used by many names), so a byte read on its own
	/// cannot tell which of these names it came from.
	/// </summary>
	public static byte tpDestroyer = 1;
	public static byte tpGenerator = 2;
	public static byte tpSummoner = 3;

	public static byte tpDefault = 0;
	public static byte tpAttacker = 1;
	public static byte tpDelay = 1;

	public static byte tpOpen = 1;
	public static byte tpClose = 2; 
	public static byte tpOpenScene = 3;
	public static byte tpBackScene = 4;
	public static byte tpBuy = 5;
	public static byte tpEquip = 6;
	public static byte tpExitEscape = 7;
	public static byte tpOpenURL = 8;

	public static byte tpCollectScore = 1;
	public static byte tpSaveScore = 2;
	public static byte tpDisplayTotal = 3;
	public static byte tpBeliBarang = 4;

	public static byte tpCheatSample = 91;

	/// <summary>
	/// The leading zero has no octal meaning in C#, so this is plain 9.
	/// </summary>
	public static byte tpOpenKeyboard = 09;

	public static byte tpGamePause = 10;

	public static byte tpDisabler = 1;
	public static byte tpObjekPenggeser = 1;


/*
	New Type for player and monster respawn 
*/

	public static byte tpEnemyPool = 30;
	public static byte tpEnemyPoolCreator = 31;
	public static byte tpEnemyPoolReset = 32;
	public static byte tpEnemyObject = 33;
	public static byte tpEnemyRespawn = 34;
	public static byte tpJustFly = 35;
	public static byte tpJustFlyBack = 36;
	public static byte tpPlayerVectorMode = 37;
	public static byte tpEnemyDestroyer = 38;

	public static byte tpEnemyGeneratorMKII = 39;
	public static byte tpDestroySpriteOnly = 40;
	public static byte tpRetryRemake = 41;
/*
	for boss monster...
*/

	public static byte tpEnemyBossAttack = 11;

	public static byte tpSold = 1;

	public static byte tpScoreStalker = 1;
	public static byte tpScoreStalkerProporsional = 2;
	public static byte tpScoreStalkerChaser = 3;
	public static byte tpStalkerEli = 4;

	public static byte tpStartCoin = 1;
	public static byte tpStartCharging = 2;
	public static byte tpStartEquipment = 3;
	public static byte tpStartPlayerEquip = 4;


	public static byte tpEquipItem = 1;


	public static byte tpBossMonsterAttack = 1;
	public static byte tpBossMonsterAttackItem = 2;
	public static byte tpAttackMonster = 3;


	public static byte tpDialogMonster = 1;

	public static byte tpMonsterAttackDestroyable = 1;



	public static bool gamerun = true;



	/// <summary>
	/// Scores that cekScore recognises; an entry's position in the array is the result it returns.
	/// </summary>
	public static int[] scoreMark = {5,10,15};
	/// <summary>
	/// Returns the index of the first mark exactly equal to c, or -1. For example c = 10 gives 1,
	/// while c = 7 or c = 10.5 gives -1, because the float comparison needs an exact match.
	/// </summary>
	public static int cekScore(float c){
		for(int i =0;i < scoreMark.Length ; i++){
			if(c == scoreMark[i]){
				return i;
			}
		}
		return -1;
	}



	public static bool scrEquipCharging = true;

	public static bool scrResetData = false;
	
	public static float intervalStory = 17;



	public static bool scrBackgroundGenerator = true;


	public static bool scrDialogDoang = true;

	public static bool scrBossMonsterTamat = true;
	public static bool scrBossMonsterLimitAttackError = true;
	public static bool scrPosisiBossDialog = true;
	public static bool scrPosisiBossMonsterAttackError = true;
	public static bool scrPosisiBossMonsterError = true;

	public static bool scrIntervalStoryTester = false;


	public static bool scrNoBossMonster = false;


	public static bool PlayGame = true;

	public static bool scrinitialEnemyGenerator = true;

	public static bool scrLimitSistemScroll = true;
	public static bool scrBossMonsterLimitAttack = true;
	public static bool scrBossMonsterAttackMonsterDestroy = true;
	public static bool scrBossMonsterAttackSpecialMove = false;
	public static bool scrBossMonsterAttackSpecialMove2 = false;
	public static bool scrBossMonsterAttackRandom = true;
	public static bool scrBossMonsterAttack = true;

	public static bool scrBossMonster = true;

	public static bool scrIntervalStory = true;

	public static bool scrEquipGontaGantiModel = true;

	public static bool scrEquipItemPlayer = true;
	public static bool scrEquipItem = true;
	public static bool scrEquipItemAuditTombol = true;


	public static bool scrBuyButton = true;
	public static bool scrBuyItem = true;

	public static bool scrSavingScore = true;
	public static bool scrScoreModeExtra = true;
	public static bool scrSampleCheat = true;

	public static bool scrStalker = true;

	public static bool scrGamePause = true;

	public static bool scrNampilinInputDiGUI = false;
	public static bool scrMatiNyalainKeyboard = true;



	public static bool scrRetryRemake = true;
	public static bool scrDeathMode = true;
	public static bool scrDestroySprite = true;

	public static bool scrEnemyGeneratorMKIII = true;



	public static bool scrPlayerGameEquipment = true;


	public static bool scrEnemyGeneratorMKII = true;


	public static bool scrEquipDestroyerMKII = true;
	public static bool scrStayCamera = true;

	public static bool scrBatFlapMKII = true;

	public static bool scrEnemyOptimizer = true;
	public static bool scrEnemyOptimizerTestOnlypart1 = true;


	public static bool scrUnlockBuy = true;
	public static bool scrParentError = scrUnlockBuy;
	public static bool scrButtonCSynchError = scrUnlockBuy;
	public static bool scrButtonCSynch = scrUnlockBuy;
	public static bool scrBuyEquipment = scrUnlockBuy;

	public static bool scrBuySomething = true;
	public static bool scrSummonContent = true;
	public static bool scrScroll = true;
	public static bool scrTele = true;
	public static bool scrSplash = true;
	public static bool scrStoryScore = true;
	public static bool scrStory = true;
	public static bool scrSaveHighScore = true;
	public static bool scrScoreView = true;
	public static bool scrSummoner = true;
	public static bool scrFirstEnemy = true;
	public static bool scrFirstStart = true;
	public static bool scrRetry = true;
	public static bool scrScoreMode = true;
	public static bool scrEnemyController = true;
	public static bool scrEnemy = scrEnemyController;
	public static bool scrEnemyGerak = scrEnemyController;
	public static bool scrBatFlap = PlayGame;
	public static bool scrEnemyGenerator = PlayGame;
	public static bool scrEnemyRespawn = PlayGame;
	public static bool scrGameOver = true;




public static GameObject[] ItemSell;
/// <summary>
/// Prefab list searched by summonEquipment and playerGenerator; it must be assigned before either
/// runs, because both read Equipment.Length.
/// </summary>
public static GameObject[] Equipment;
public static GameObject[] ButtonEquipment;




/*
	option setting, some configuration variables
*/


	public static string strBuyItem = "buyItem";
	public static string strallPlayerItem = "allPlayerItem";
	public static string strScore = "score";
	public static string strDeath = "death";
	public static string strEnemyGenerator = "enemygenerator";
	public static string Level1 = "zealot";
	public static string Level1MKII = "protoEnemy-mk5";
	public static string strHiscore = "hiscore";
	public static string strtotalscore = "totalscore";
	public static string strUntagged = "Untagged";
	public static string strDestroy = "destroy";
	public static string strGerak = "gerak";
	public static string strGerakan = "gerakan";
	public static string strSummon = "summon";
	public static string strScoreText = "scoretext";
	public static string strHiScoreText = "hiscoretext";
	public static string strPlayerSetting = "playersetting";
	public static string strEnemyPool = "enemypool";

	public static string strNol = "0";
	/// <summary>
	/// Written in place of removed values by the JSON cleaners; summonEquipment and playerGenerator
	/// skip entries holding it.
	/// </summary>
	public static string strKosongDoang = string.Empty;

/*
	general things, such as the main currency.
*/
	public static string strMataUang = "Coin";

/*
	player generator collection defined by the code below ;
*/
	public static string strHead = "head";
	public static string strBody = "body";
	public static string strEffect = "effect";
	public static string strAccessories = "accessories";

	public static string strBggenerator = "bggenerator";


	public static string strTemplarEquip = "templar- equip";


/*
	Cheat List
*/

	public static string cheat_active = "Cheat active";
	/// <summary>
	/// From here on, each cheat_ string is paired with the item_ string that follows it.
	/// </summary>
	public static string cheat_cowboy = "c00byy";
	public static string cheat_Mysterious_armor = "s039al4U";
	public static string item_Mysterious_armor = "armor aneh";

	public static string cheat_Crimson_ring = "b00leD";
	public static string item_Crimson_ring = "bulet gede";

	public static string cheat_Nose_ring = "<n000se>";
	public static string item_Nose_ring = "bulet kecil";

	public static string cheat_Wild_ring = "4coL";
	public static string item_Wild_ring = "cool armor";

	public static string cheat_Arrow_glasses = "ij000w";
	public static string item_Arrow_glasses = "bulet ijo";

	public static string cheat_Super_helmet = "g0lldy3N";
	public static string item_Super_helmet = "helm-kuning";

	public static string cheat_The_King = "l3l3l3";
	public static string item_The_King = "crown-equip";

	public static string cheat_Special_Ninja = "+mom8+";
	public static string item_Special_Ninja = "bat-mumi";

	public static string cheat_Cowboy = "+-+-+";
	public static string item_Cowboy = "cowboy - equip";

	public static string cheat_Dino_Spike = "[sayno]";
	public static string item_Dino_Spike = "spike - equip";

	public static string cheat_Future_Ninja = "[;_;]";
	public static string item_Future_Ninja = "kacamata - equip";

	public static string cheat_Blue_Visor = "0bl003";
	/// <summary>
	/// Same text as strTemplarEquip.
	/// </summary>
	public static string item_Blue_Visor = "templar- equip";

	public static string cheat_Coin_Glasses = "goldcoin";
	public static string item_Coin_Glasses = "koinmata - equip";

	public static string cheat_Green_Robot = "rowrowbot";
	public static string item_Green_Robot = "kkotak - equip";

	public static string cheat_Angry = "grrrrrrr";
	public static string item_Angry = "mulutgigit - equip";

	public static string cheat_Cool_Grin = "kaiz5zar";
	public static string item_Cool_Grin = "mulutsmug - equip";

	public static string cheat_hahaha = "ohohoho";
	public static string item_hahaha = "happy - equip";

	public static string cheat_White_smile = "nosmile";
	public static string item_White_smile = "smile - equip";

	public static string cheat_Upset_face = "muchupset";
	public static string item_Upset_face = "upset  - equip";

	public static string cheat_Black_Cowboy = "c007an";
	public static string item_Black_Cowboy = "cowboy - black -equip";

	public static string cheat_Glowing_Hat = "mistertoggle";
	public static string item_Glowing_Hat = "cowboy - glowblack -equip";

	public static string cheat_Green_Mask = "legrin";
	public static string item_Green_Mask = "legreenmumi";

	public static string cheat_Gold_visor = "c0medy"; 
	public static string item_Gold_visor = "templar-gold equip";

	public static string cheat_Blue_Coin = "f33l";
	public static string item_Blue_Coin = "koinmata - blue -equip";

	public static string cheat_White_Spike = "esforspike";
	public static string item_White_Spike = "spike -white equip";

	public static string cheat_Grey_Crown = "greyspike";
	public static string item_Grey_Crown = "crown -grey equip";

	public static string cheat_Purple_Glasses = "GLGL";
	public static string item_Purple_Glasses = "kkotak -purple equip";

	public static string cheat_Red_Cowboy = "YLYL";
	public static string item_Red_Cowboy = "cowboy - red -equip";

	/// <summary>
	/// Each doubled backslash is a C# escape for one backslash in the stored text.
	/// </summary>
	public static string cheat_Green_Visor2 = "\\vis\\";
	public static string item_Green_Visor2 = "templar-greenpure equip";

	public static string cheat_Yellow_Mummy = "coldcreature";
	public static string item_Yellow_Mummy = "mumi -mumi equip";

	public static string cheat_Orange_Spike = "s03s03";
	public static string item_Orange_Spike = "spike -orange equip";

	public static string cheat_Green_Visor = "xD";
	public static string item_Green_Visor = "templar-green equip";

	public static string cheat_Pink_Helmet = "redhelmet";
	public static string item_Pink_Helmet = "helm pink - equip";

	public static string cheat_Grey_Knight = "grrAYY";
	public static string item_Grey_Knight = "templar-grey equip";

	public static string cheat_Silver_Cowboy = "silverHat";
	public static string item_Silver_Cowboy = "cowboy - white -equip";

	public static string cheat_Red_Glasses4 = "square";
	public static string item_Red_Glasses4 = "kkotak -red equip";

	public static string cheat_Mummy = "greybelt";
	public static string item_Mummy = "mumi -grey equip";

	public static string cheat_Yellow_Coin = "golds";
	public static string item_Yellow_Coin = "koinmata - trans  -equip";

	public static string cheat_Green_Ninja = "gr8nm8";
	public static string item_Green_Ninja = "kacamata - green - equip";

	public static string cheat_Gold_Spike = "yellowspike";
	public static string item_Gold_Spike = "spike -gold equip";

	public static string cheat_Grey_Helmet = "superhelmet";
	public static string item_Grey_Helmet = "helm grey - equip";

	public static string cheat_Red_Glasses = "blackandwhite";
	public static string item_Red_Glasses = "kacamata - red - equip";

	public static string cheat_Red_Coin = "niceCoin";
	public static string item_Red_Coin = "koinmata - red  -equip";

	public static string cheat_Black_Glasses = "9las555";
	public static string item_Black_Glasses = "kacamata - black - equip";

	public static string cheat_Orange_Crown = "strawberry";
	public static string item_Orange_Crown = "crown -orange equip";

	public static string cheat_Blue_Mummy = "seamummy";
	public static string item_Blue_Mummy = "mumi -blue equip";

	public static string cheat_Gold_Crown = "realCrowm";
	public static string item_Gold_Crown = "crown -yellow equip";

	public static string cheat_Green_Coin = "coincoincoin";
	public static string item_Green_Coin = "koinmata - green -equip";


	public static string cheat_Red_Crown = "Purple";
	public static string item_Red_Crown = "crown -red equip";

	public static string cheat_White_Sleeping_Mask = "whiteGlasses";
	public static string item_White_Sleeping_Mask = "kacamata - white - equip";

	public static string cheat_Red_Helmet = "volcanoHelmet";
	public static string item_Red_Helmet = "helm red - equip";

	public static string cheat_Orange_Glasses = "strawberryIceVanilla";
	public static string item_Orange_Glasses = "kkotak -orange equip";

	public static string cheat_Blue_Mummy2 = "blueEnergyDrink";
	public static string item_Blue_Mummy2 = "mumi -azure equip";

	public static string cheat_Purple_Spike = "tornadoGrape";
	public static string item_Purple_Spike = "spike -purple equip";

	public static string cheat_Red_Visor = "redChili";
	public static string item_Red_Visor = "templar-red equip";

	public static string cheat_Green_Helmet = "l3af";
	public static string item_Green_Helmet = "helm green - equip";

	public static string cheat_Yellow_Glasses = "HNNNNNGGGGGG";
	public static string item_Yellow_Glasses = "kkotak -gold equip";

	public static string cheat_Blue_Helmet = "darkblue";
	public static string item_Blue_Helmet = "helm azure  - equip";

	public static string cheat_Blue_Crown = "iceCrown";
	public static string item_Blue_Crown = "crown -azure equip";

	public static string cheat_Green_Cowboy = "5forrest";
	public static string item_Green_Cowboy = "cowboy - green -equip";

	public static string cheat_Blue_Sleep_Mask = "waterMask";
	public static string item_Blue_Sleep_Mask = "kacamata - azure - equip";

	public static string cheat_Blue_Glasses = "123abc";
	public static string item_Blue_Glasses = "kkotak -blue equip";

	public static string cheat_Blue_Spike = "qwerty123456";
	public static string item_Blue_Spike = "spike -azure equip";


public static int jumlahGerakan = 1;

public static float posisiparkir = -3.840109f ; // posisi sebelum muncul. 

public static float playerdelay = 0.5f;

public static float geser = 0.2f;



/// <summary>
/// Parallel arrays that buffer pending key/value writes: slot i of keyD goes with slot i of valueD,
/// and a slot where both are null is free.
/// </summary>
public static string[] keyD;
public static string[] valueD;

/// <summary>
/// Used by summonEquipment and playerGenerator. In the JSON helpers, a parameter with the same name
/// hides this field, so it is left untouched there.
/// </summary>
public static Dictionary<string, object>.Enumerator target ;
 /// <summary>
 /// Written only by summonEquipment; the other methods take a parameter with this name that hides
 /// it.
 /// </summary>
 static UnityEngine.Component[] children;

/// <summary>
/// Stores the pair in the first slot where both key and value are null, then stops. If no slot is
/// free, the pair is dropped without notice. Needs initDestroyer to have run first.
/// </summary>
public static void updateDestroyer (string key, string value){

	for(int i = 0 ; i < keyD.Length ; i++){
		if(keyD[i] == null && valueD[i] == null  ){



						keyD[i] = key;
						valueD[i] = value;
						break;
		}
	}


}

	/// <summary>
	/// Replaces both buffers with longValue empty slots, discarding any pairs not yet committed.
	/// </summary>
	public static void initDestroyer(int longValue){

		keyD = new string[longValue];
	valueD = new string[longValue];

}

/// <summary>
/// Copies buffered pairs into dict for slots 0 to dict.Count - 1, skipping free slots, then returns
/// the same dict. A buffered key that is already present is overwritten; one that is absent is
/// added.
/// </summary>
public static  System.Collections.Generic.Dictionary<string, object> commitDestroyer(System.Collections.Generic.Dictionary<string, object> dict){
for(int a = 0 ; a < dict.Count; a++){
	string key = keyD[a];
	string value = valueD[a];
	if(key != null && value != null ){
		dict[key] = value;
	}
}
return dict;

}


	/// <summary>
	/// Returns the first object in playerObject's hierarchy whose eId name equals
	/// barangDaganganId.name and whose isGhost is false. Returns null when nothing matches or when
	/// scrEquipItem is off. The children argument is replaced, so its incoming value is never read.
	/// </summary>
	public static GameObject getBocahParentStatic( Component[] children   , GameObject playerObject ,  eId barangDaganganId  ){
			if(scrEquipItem){
				// Unity's GetComponentsInChildren includes playerObject itself and skips inactive
				// objects by default, so inactive equipment is never found.
				children = playerObject.GetComponentsInChildren<Transform>();
			


			for(int i =0 ; i < children.Length ; i++){
					if(children[i].GetComponent<eId>() != null ){
						if(children[i].GetComponent<eId>().name == barangDaganganId.name && !children[i].GetComponent<eId>().isGhost ){

							return children[i].gameObject ;

						}



					}
				

				}

			}
		return null ;

	}


	/// <summary>
	/// Reports whether any eId in playerObject's hierarchy has barangDaganganId's name. Unlike
	/// getBocahParentStatic, ghost entries also count. Always returns false while scrEquipItem is
	/// off.
	/// </summary>
	public static bool cekParentStatic(Component[] children , GameObject playerObject , eId barangDaganganId ){
			if(scrEquipItem){
			children = playerObject.GetComponentsInChildren<Transform>();
		


				for(int i =0 ; i < children.Length ; i++){
					if(children[i].GetComponent<eId>() != null ){
						if(children[i].GetComponent<eId>().name == barangDaganganId.name  ){
							return true;
						}
					}

				}




			}
				return false;
	}





	/// <summary>
	/// Logs the dictionary as JSON when scrBuyEquipment is on, then changes dict in place and
	/// returns that same instance.
	/// </summary>
	public static  System.Collections.Generic.Dictionary<string, object> commitDestroyerFastRapTupac(
		 System.Collections.Generic.Dictionary<string, object> dict ){
		string lom = JsonWriter.Serialize( dict );

				if(scrBuyEquipment == true ){
					Debug.Log("hunter " + lom);
				}

				// Adds the head key if it is missing, otherwise overwrites it.
				dict[strHead] = "kira" ;

			return dict;

	}



	/// <summary>
	/// Parses json, buffers every key whose value equals the given value, and writes the empty
	/// string to those keys, so keys stay and only values are cleared. For example,
	/// {"head":"zealot","body":"zealot"} with value "zealot" becomes {"head":"","body":""}. The
	/// target and dict arguments are overwritten at once, and the caller's own variables are not
	/// changed.
	/// </summary>
	public static string jsonValueCleaner(string json  , string value ,Dictionary<string, object>.Enumerator target , Dictionary<string, object> dict ){

			// json must hold a JSON object; for anything else the as-cast yields null and the next
			// line throws.
			dict = JsonReader.Deserialize(json) as Dictionary<string, object>;
			target = dict.GetEnumerator();
			if(scrJsonModeBannedUpdate){
					initDestroyer(dict.Count);
			}

			for(int i = 0; i < dict.Count; i++){
			target.MoveNext();

				// A non-string value becomes null after the as-cast, so it matches only when the
				// given value is null.
				if(target.Current.Value as string == value){
					if(scrJsonModeBannedUpdate){
						updateDestroyer(  target.Current.Key, strKosongDoang);

					}
				}

			}
			// With scrEquipItem off, the buffered pairs are not applied and the original json text
			// is returned unchanged.
			if(scrEquipItem){
			dict = commitDestroyer(dict);
			json = JsonWriter.Serialize(dict);
			}
			return json ;


	}




	/// <summary>
	/// Same flow as jsonValueCleaner, but it matches on the key. Keys are unique, so at most one
	/// entry is blanked. For example, key "head" turns {"head":"zealot"} into {"head":""}.
	/// </summary>
	public static string jsonKeyCleaner(string json  , string key ,Dictionary<string, object>.Enumerator target , Dictionary<string, object> dict ){

			dict = JsonReader.Deserialize(json) as Dictionary<string, object>;
			target = dict.GetEnumerator();
			if(scrJsonModeBannedUpdate){
					initDestroyer(dict.Count);
			}

			for(int i = 0; i < dict.Count; i++){
			target.MoveNext();

				if(target.Current.Key == key){
					if(scrJsonModeBannedUpdate){
						updateDestroyer(  target.Current.Key, strKosongDoang);

					}
				}

			}
			// Unlike jsonValueCleaner, the commit and re-serialisation happen whatever
			// scrEquipItem is set to.
			dict = commitDestroyer(dict);
			json = JsonWriter.Serialize(dict);
			return json ;


	}



	/// <summary>
	/// True as soon as any string value in the parsed object equals value; false if none does.
	/// </summary>
	public static bool cekValueJson(string value , string json ,Dictionary<string, object>.Enumerator target , Dictionary<string, object> dict  ){

			dict = JsonReader.Deserialize(json) as Dictionary<string, object>;

				target = dict.GetEnumerator();

			for(int i = 0 ; i < dict.Count; i++){
				target.MoveNext();
				if(target.Current.Value as string == value ){
						return true;


				}
			}


			return false;


	}





	/// <summary>
	/// For each non-empty value in dict, instantiates every Equipment prefab whose eId name equals
	/// that value and parents it under equipSummonerParent. It uses the static target and children
	/// fields, so it should not run while another caller is using them.
	/// </summary>
	public static void summonEquipment(Dictionary<string, object> dict , 
		GameObject equipSummonerParent , GameObject equipScreenSummoner){

				target = dict.GetEnumerator();
		for(int i = 0; i < dict.Count ; i++){
			target.MoveNext();
			// Entries blanked by the cleaners hold the empty string and are skipped here.
			if(target.Current.Value as string != string.Empty ){
						for(int j = 0; j < Equipment.Length ; j++){
							if(Equipment[j].GetComponent<eId>() != null){
								if(target.Current.Value as string ==  Equipment[j].GetComponent<eId>().name){
									bool boleh = true;
									// While scrParentError is on, a prefab is not spawned if an
									// active, non-ghost child with the same eId name already
									// exists. Because a new child is parented immediately, a
									// repeated value later in dict finds it and is not spawned
									// twice.
									if(scrParentError){
										children = equipSummonerParent.GetComponentsInChildren<Transform>() ;

										for(int k = 0 ; k < children.Length ; k++){
											if(children[k].GetComponent<eId>()  != null && children[k].active &&  !children[k].GetComponent<eId>().isGhost ){
												if(children[k].GetComponent<eId>().name ==
													target.Current.Value as string
												){



													if(scrParentError){
														Debug.Log ( "c "  + children[k].GetComponent<eId>().name + " : " + children[k].active );
														Debug.Log ( "x "  + target.Current.Value + " : ghost " + children[k].GetComponent<eId>().isGhost);
														}

													boleh = false ;


													break;


												}
											}

										}


									}

									if(boleh){



									// With scrParentError off there is no duplicate check, so each
									// matching entry spawns a new copy.
									GameObject equipOne = Object.Instantiate( Equipment[j] ) as GameObject;
									equipOne.transform.parent = equipSummonerParent.transform;
									}


								}
							}


						}

		}
		}
	}

/// <summary>
/// Brings equipSummonerParent's hierarchy in line with dict in two passes: first it destroys each
/// object with an eId whose name is not a value in dict, then it may spawn a piece of equipment.
/// The children and equipScreenSummon parameters are reassigned locally only, and the caller's
/// references are not changed.
/// </summary>
public static void playerGenerator(Dictionary<string, object> dict ,
	Component[] children ,
	GameObject equipSummonerParent ,
	GameObject equipScreenSummon , 
	GameObject equipSummoner
	
	
	){

		// Gets every component, not every object, so an object with several components is checked
		// once per component. The parent itself is included and can also be destroyed if its eId
		// name is not in dict.
		children = equipSummonerParent.GetComponentsInChildren<Component>() ;
		for(int i = 0; i < children.Length ; i++){
			if(children[i].GetComponent<eId>() != null ){

				bool destroy = true;

				target = dict.GetEnumerator();

				for(int a = 0 ; a < dict.Count ; a++){
					target.MoveNext();
					
		
							if(children[i].GetComponent<eId>().name  ==   target.Current.Value as string ){

										destroy = false;
										break;

							}



				}


				if(destroy){
							// Unity's Object.Destroy is deferred until the end of the frame, so
							// repeated calls on the same object do no harm, and destroyed objects
							// stay in the hierarchy for the rest of this method.
							Object.Destroy(children[i].gameObject);
				}



			}
		}






		// Second pass: a fresh enumerator is needed because the first one was moved forward once
		// per checked component.
		target = dict.GetEnumerator();


		for(int j = 0 ; j < dict.Count ; j++){
			target.MoveNext();




					if(target.Current.Value as string == string.Empty ){
						continue;
					}





					// Rescanned on each pass so that an object spawned on an earlier pass is seen.
					// Objects marked for destruction in the first pass are still present and can
					// still block spawning.
					children =  equipSummonerParent.GetComponentsInChildren<Component>() ;
					bool summon = true;
					for(int a = 0; a < children.Length; a++){
						if(    equipScreenSummon != null && children[a].GetComponent<eId>() != null   ){
								if( 
									children[a].GetComponent<eId>().name  == equipScreenSummon.GetComponent<eId>().name

									){
										summon = false;
										break;



								}
						}

					}




					// The prefab is chosen by equipSummoner's eId name, not by the dictionary
					// value; a value only has to be non-empty to cause an attempt. Once a spawn
					// happens, equipScreenSummon points to the new child, so later passes find it
					// and spawn nothing more.
					if(summon){

							for(int i = 0 ; i < Equipment.Length ; i++){
									if(
										equipSummoner.GetComponent<eId>() != null &&
								   	   Equipment[i].GetComponent<eId>() != null  &&
								   	   equipSummoner.GetComponent<eId>().name == 
								   	   Equipment[i].GetComponent<eId>().name 

								   ){
								   	   // Takes the first Equipment prefab whose name matches and
								   	   // stops searching.
								   	   equipScreenSummon = Object.Instantiate(Equipment[i]) as GameObject;
								   	   equipScreenSummon.transform.parent = equipSummonerParent.transform;
										break;
								   }
									

							}

					}

		}

}

}
