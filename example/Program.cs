using System;

namespace Example
{
	public static class Program
	{
		public static void Main()
		{
			Console.WriteLine("The direct debit run example.");
		}
	}
}
