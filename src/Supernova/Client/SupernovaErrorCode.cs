/*
 * Server error codes with explicit seven-digit values; no member is 0, so
 * default(SupernovaErrorCode) matches no name.
 */
namespace BridaFen.Supernova.Client
{
	public enum SupernovaErrorCode
	{
		SessionExpired = 1001001,
		InvalidNameFormat = 1003001,
		InvalidWordInName = 1003002,
		NotUniqueName = 1003003,
		EventExpired = 1003004,
		/// <summary>
		/// Pvp codes run from 1023001 to 1023004; Guild codes share the leading digits 1027 and
		/// Tournament codes share 1028.
		/// </summary>
		PvpGamerAlreadyInBattle = 1023001,
		PvpBadGamerStatus = 1023002,
		PvpActionNotAllowed = 1023003,
		PvpBadGameState = 1023004,
		GuildGamerAlreadyInGuild = 1027001,
		GuildGamerHasNoGuild = 1027002,
		GuildAlreadyExists = 1027003,
		GuildDoesNotExist = 1027004,
		GuildActionNotAllowed = 1027005,
		GuildFull = 1027006,
		/// <summary>
		/// Guild numbering jumps from 1027006 to 1027019.
		/// </summary>
		GuildInvalidFormat = 1027019,
		GuildProfanity = 1027020,
		GuildGamerOutOfSync = 1027021,
		TournamentRegistrationLimitReached = 1028001,
		TournamentUserNotRegisteredForTournament = 1028002,
		TournamentNoNextMatchUserLost = 1028003,
		TournamentNoNextMatchUserWonConsolationMatch = 1028004,
		TournamentNoNextMatchUserWonConsolationTournament = 1028005,
		TournamentBracketCreationIncomplete = 1028006,
		TournamentNotFound = 1028007
	}
}
