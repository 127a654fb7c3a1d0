namespace NetflixAlphaPlugin
{
    /// <summary>
    /// What a ViewState shows: the home menu, a list of titles, a title, a season, or playing.
    /// </summary>
    enum ItemDataType
    {
        Home,
        InstantQueue,
        Search,
        Title,
        Season,
        Play
    }
}
