// Why the social server refused a request (the answer's return code).
internal enum SocialErrorCode
{
	STR_SOCIAL_REASON_UNEXPECTED_ERROR = 1,
	STR_SOCIAL_REASON_CLAN_FULL = 2,
	STR_SOCIAL_REASON_INVITE_EXPIRED = 3,
	STR_SOCIAL_REASON_NO_INVITE = 4
}
