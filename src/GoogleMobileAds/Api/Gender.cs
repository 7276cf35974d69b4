namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The Gender enum used by AdRequest.Builder.SetGender(Gender gender).
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The default unknown value for Gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Gender male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender female.
        /// </summary>
        Female,
    };
}
