namespace Norraro.Services
{
    /// <summary>
    /// Addresses of the fair's two servers; the stores build their URIs from them.
    /// </summary>
    public static class Settings
    {
        public static string CookingFairServer { get; set; } = "https://www.cookingfair.example";

        public static string FoodFairServer { get; set; } = "https://www.foodfair.example";
    }
}
