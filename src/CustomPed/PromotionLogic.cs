/*
 * Adds one to the given shift count. At 46 or more it raises the wage by 10, announces it and
 * stores it on the shared player.
 */
using JobsV.API;

namespace JobsV.CustomPed
{
	public class PromotionLogic
	{
		public static void doPromotionLogic(int timesworked, int wage)
		{
			timesworked = timesworked + 1;
			if (timesworked >= 46) {
				wage = wage + 10;
				timesworked = 0;
				Main.customPlayer.sendMessage (@"You have earned a promotion! You now make: $" + wage + " daily!");
				Main.customPlayer.Wage = wage;
			}
		}
	}
}
