/// <summary>
/// The game's texts, reached as CgameData.gameLanguage. The English texts serve every language.
/// </summary>
public class CgameLanguage {
	// Team pick: header, button once a team is shown.
	public string[] teamSelect=new string[]{
		"SELECT YOUR TEAM",
		"CONFIRM"
	};
	public string[] achieve=new string[]{
		"ACHIEVEMENTS"
	};
	// Stats panel titles, then W, L, ERA, K (pitching) and HR, AVG, H, R (batting).
	public string[] statsNames=new string[]{
		"PITCHING",
		"BATTING",
		"W",
		"L",
		"ERA",
		"K",
		"HR",
		"AVG",
		"H",
		"R"
	};
	// Help: page 2 (3 texts), page 3 (2 texts), page 4 (6 texts), title.
	public string[] helps=new string[]{
		"Swipe up from the ball to pitch. A faster swipe throws a faster pitch.",
		"Aim for the green target. Hitting its centre scores a PERFECT.",
		"Curve the swipe to throw a breaking ball.",
		"When your team bats, touch the screen to call the pitch.",
		"Swipe across the ball as it reaches the line to swing.",
		"Every pitch uses 1 stamina. You need 20 stamina to play a match.",
		"Stamina comes back over time, or fill it up in the stamina shop.",
		"Win matches to earn gold and experience.",
		"Upgrade your pitch speed, glove and bat in the shop.",
		"Characters give more stamina and bonus EXP or gold.",
		"Finish in the top 4 of the season to reach the playoffs and get promoted.",
		"HOW TO PLAY"
	};
	// Rate prompt: title, text, "later", "rate".
	public string[] rate=new string[]{
		"RATE THE GAME",
		"Enjoying the game? Rate it in the store and get 30,000 gold!",
		"LATER",
		"RATE NOW"
	};
	// Shortage popups: title, text (the amount follows), button to the store.
	public string[] stamina_lack=new string[]{
		"NOT ENOUGH STAMINA",
		"You need this much stamina to play a match:",
		"GET STAMINA"
	};
	public string[] gold_lack=new string[]{
		"NOT ENOUGH GOLD",
		"You need this much gold:",
		"GO TO STORE"
	};
	public string[] cash_lack=new string[]{
		"NOT ENOUGH CASH",
		"You need this much cash:",
		"GO TO STORE"
	};
	// Shop: title, upgrade text, second text, text at the top level.
	public string[] shop_speed=new string[]{
		"PITCH SPEED",
		"Raise your top pitch speed.",
		"",
		"Your pitch speed is at its top level."
	};
	public string[] shop_def=new string[]{
		"GLOVE",
		"Your fielders run faster and reach farther.",
		"They make fewer errors.",
		"Your glove is at its top level."
	};
	public string[] shop_att=new string[]{
		"BAT",
		"Hit the ball harder and farther.",
		"Your bat gets a wider sweet spot.",
		"Your bat is at its top level."
	};
	// Characters: title, EXP bonus label, gold bonus label, text after the stamina of a character
	// with no stamina bonus, select button.
	public string[] shop_face=new string[]{
		"CHARACTER",
		"EXP",
		"GOLD",
		"MAX STAMINA",
		"SELECT"
	};
	// [1] follows the stamina of a character with a stamina bonus.
	public string[] shop_stamina=new string[]{
		"STAMINA",
		"MAX STAMINA BONUS"
	};
	public string[] shop_uniform=new string[]{
		"UNIFORM",
		"",
		"Join this team. Your season starts again."
	};
	// Stamina shop: title, infinite stamina button.
	public string[] stamina=new string[]{
		"STAMINA SHOP",
		"INFINITE"
	};
	// Sharing: playoffs reached, division series won, world series reached; the word after the
	// league name, the message to friends.
	public string[] sng_pop=new string[]{
		"Playoffs reached!",
		"Division series won!",
		"World series reached!",
		"LEAGUE",
		"Pitch, bat and climb from the Rookie league to the Majors. Play with me!"
	};
	// End of a phase: stay, relegated, promoted, playoffs reached, division series won, league
	// championship won, league won; share bonus label; season rank label.
	public string[] resultPop=new string[]{
		"SEASON OVER",
		"RELEGATED",
		"PROMOTED!",
		"PLAYOFFS!",
		"DIVISION SERIES WON!",
		"LEAGUE CHAMPIONS!",
		"WORLD CHAMPIONS!",
		"SHARE BONUS",
		"SEASON RANK"
	};
	public string[] share=new string[]{
		"SHARE",
		"Share your success with your friends and get a reward!",
		"SHARE"
	};
	// Gift code popup: title, text, button; [3] heads a reward received.
	public string[] gift=new string[]{
		"GIFT CODE",
		"Enter your gift code.",
		"OK",
		"You received:"
	};
	// Prices of the four purchase packs.
	public string[] gold_price=new string[]{
		"$0.99",
		"$2.99",
		"$4.99",
		"$9.99"
	};
	// Playoff match screen: the three rounds, then the play button.
	public string[] matches=new string[]{
		"DIVISION SERIES",
		"LEAGUE CHAMPIONSHIP",
		"WORLD SERIES",
		"PLAY BALL"
	};
	// Result panels: won, lost, score title of the other modes, reward label.
	public string[] result=new string[]{
		"YOU WIN!",
		"YOU LOSE",
		"RESULT",
		"REWARD"
	};
	// Missions: start title, complete title, then missions 0..9.
	public string[] missionPop=new string[]{
		"MISSION",
		"MISSION COMPLETE!",
		"Hit a home run.",
		"Let no runner reach base.",
		"Strike out the slugger.",
		"Allow no hits.",
		"Strike out 3 batters.",
		"Throw 2 PERFECT pitches.",
		"Turn a double play.",
		"Get a strike-out on a full count.",
		"Win with 15 pitches or fewer.",
		"Make a combo of 5."
	};
	// Pitching tutorial, one text per guided pitch.
	public string[] tuto_0=new string[]{
		"Swipe up from the ball to pitch into the green target.",
		"Swipe toward the left to aim the pitch at the left side.",
		"A short swipe throws a low pitch.",
		"Curve your swipe to throw a breaking ball.",
		"Curve it the other way to break the ball the other way.",
		"A stronger curve makes the ball break more.",
		"Now break it as far as it goes the other way.",
		"Touch the FIRE button, then pitch a fireball."
	};
	public string[] tutoEnd_0=new string[]{
		"WELL DONE!",
		"You are ready to pitch. Now play your first match!",
		"PLAY"
	};
	// Batting tutorial: first tip, three swings, the power bat.
	public string[] tuto_1=new string[]{
		"Your team is batting. Touch the screen to call the pitch.",
		"Swipe straight across the ball to swing.",
		"You can also swipe across the ball at an angle.",
		"Now swipe at the opposite angle.",
		"Touch the power bat button, then swing for a big hit."
	};
	public string[] tutoEnd_1=new string[]{
		"WELL DONE!",
		"Now score runs to win the match!",
		"PLAY BALL"
	};
	// Settings: title, delete confirmation, delete button.
	public string[] reset=new string[]{
		"SETTINGS",
		"Delete all your game data? This cannot be undone.",
		"DELETE"
	};
}
