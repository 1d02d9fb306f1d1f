/*
 * One row of the ranking: rank, name, and score and track record as text.
 */
public class RankingData
{
	public int		rank;
	public string	name;
	public string	score;
	public string	track_record;
}
