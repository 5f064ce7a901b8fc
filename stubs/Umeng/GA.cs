/*
 * Stand-in for the Umeng game analytics plug-in's GA class: nothing is sent, each call prints its
 * name and arguments. The class sits in namespace Umeng.GA, so `using Umeng.GA;` brings it in as
 * GA (a namespace Umeng.GA and a class Umeng.GA cannot both exist in one assembly).
 */
using System;
using System.Globalization;

namespace Umeng.GA
{
    public static class GA
    {
        public enum PaySource
        {
            AppStore,
            GooglePlay
        }

        public enum BonusSource
        {
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Print("Pay", cash, source, coin);
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
            Print("Pay", cash, source, item, amount, price);
        }

        public static void Buy(string item, int amount, double price)
        {
            Print("Buy", item, amount, price);
        }

        public static void Use(string item, int amount, double price)
        {
            Print("Use", item, amount, price);
        }

        public static void SetUserLevel(int level)
        {
            Print("SetUserLevel", level);
        }

        public static void StartLevel(string level)
        {
            Print("StartLevel", level);
        }

        public static void FinishLevel(string level)
        {
            Print("FinishLevel", level);
        }

        public static void FailLevel(string level)
        {
            Print("FailLevel", level);
        }

        public static void Bonus(int amount, BonusSource source)
        {
            Print("Bonus", amount, source);
        }

        private static void Print(string name, params object[] args)
        {
            string[] shown = Array.ConvertAll(args, arg => Convert.ToString(arg, CultureInfo.InvariantCulture));
            UnityEngine.Debug.Log("[Umeng] GA." + name + "(" + string.Join(", ", shown) + ")");
        }
    }
}
