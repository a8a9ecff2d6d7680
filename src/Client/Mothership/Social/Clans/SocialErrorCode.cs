internal enum SocialErrorCode
{
}
