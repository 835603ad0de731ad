using System;
using System.IO;
using Fentevan.Base;
using Fentevan.Data.Transport;
using Fentevan.Errors;

namespace Fentevan.Example
{
	static class Program
	{
		/// <summary>
		/// Reads the CSV file named on the command line, whose rows are a name and a quantity, and
		/// prints each row with its quantity converted; a row that cannot be converted is logged.
		/// </summary>
		static void Main(string[] args)
		{
			ErrorLogger.Instance = new DelegateErrorLogger(Console.WriteLine);
			using (var file = File.OpenText(args[0]))
			{
				foreach (var row in new CsvReader(file).ReadData())
				{
					try
					{
						Console.WriteLine(new object[] { row[0], row[1].To<int>() }.ToSequenceString());
					}
					catch (Exception ex)
					{
						ErrorLogger.LogError(ex, "Row " + row.ToSequenceString() + " has no whole quantity.");
					}
				}
			}
		}
	}
}
