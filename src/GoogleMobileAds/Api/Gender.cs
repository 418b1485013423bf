namespace GoogleMobileAds.Api
{
    // Enumerator for passing gender on ad requests.
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first member, so it is the value of an unset Gender.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
