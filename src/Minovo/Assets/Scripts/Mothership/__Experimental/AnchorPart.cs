internal interface AnchorPart
{
}
