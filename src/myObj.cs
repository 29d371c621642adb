/// <summary>
/// One team in the standings: global id 0..15, index 0..7 in its league, wins, losses and the
/// score that breaks ties (win*100+score).
/// </summary>
public class myObj {
	public int id;
	public int leagueID;
	public int win;
	public int lost;
	public int score;
}
