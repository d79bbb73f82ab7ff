// Stand-in for Android's launcher: points the app at the fair's server (the address given, else
// the one the code names), starts the activity marked MainLauncher and keeps the app running
// until Enter.
using System;
using Android;
using Norraro.Services;

if (args.Length > 0)
{
    Settings.CookingFairServer = Settings.FoodFairServer = args[0].TrimEnd('/');
}
Phone.Launch(typeof(Norraro.Droid.MainActivity).Assembly);
Console.ReadLine();
