/*
 * The figures of a previous battle: competition score and kills, experience, fusion and reputation
 * earned, damage done, kills and deaths. The constructor takes them in that order, and they are
 * readonly after that.
 */
namespace SocialServiceLayer.Photon
{
	internal sealed class GetNewPreviousBattleRequestData
	{
		public readonly int CompetitionScore, CompetitionKills, ExperienceEarned, FusionEarned, ReputationEarned, DamageDone, Kills, Deaths;

		public GetNewPreviousBattleRequestData(int competitionScore, int competitionKills, int experienceEarned, int fusionEarned, int reputationEarned, int damageDone, int kills, int deaths)
		{
			CompetitionScore = competitionScore;
			CompetitionKills = competitionKills;
			ExperienceEarned = experienceEarned;
			FusionEarned = fusionEarned;
			ReputationEarned = reputationEarned;
			DamageDone = damageDone;
			Kills = kills;
			Deaths = deaths;
		}
	}
}
