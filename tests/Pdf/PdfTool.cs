/*
 * Runs a command-line PDF tool, returns its standard output decoded as UTF-8 and throws when it
 * exits non-zero. The other methods build arguments for pdftotext, pdfinfo, pdffonts or pdfimages
 * and parse the tool's output into text, info values, page sizes or table rows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace Tests.Pdf
{
	/// <summary>
	/// Reads a written PDF back with the poppler tools (pdftotext, pdfinfo, pdffonts, pdfimages).
	/// </summary>
	static class PdfTool
	{
		public static string Run(string tool, string args)
		{
			var psi = new ProcessStartInfo(tool, args)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				StandardOutputEncoding = System.Text.Encoding.UTF8,
			};
			using (Process p = Process.Start(psi))
			{
				string s = p.StandardOutput.ReadToEnd();
				// Standard error is read to the end and discarded, so the child process does not
				// wait on it.
				p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
					throw new InvalidOperationException(tool + " " + args + " exited " + p.ExitCode);
				return s;
			}
		}

		/// <summary>Text of one page (1-based), or of all pages (0).</summary>
		public static string Text(string pdf, int page = 0)
		{
			string range = page > 0 ? "-f " + page + " -l " + page + " " : "";
			// "-layout" keeps each cell's horizontal position on the line, and "-" sends the text
			// to standard output.
			return Run("pdftotext", "-layout -enc UTF-8 " + range + "\"" + pdf + "\" -");
		}

		public static string Info(string pdf, string key)
		{
			// Multiline makes ^ and $ match at each line, so "Key:" is found only at a line start.
			// A missing key returns null.
			Match m = Regex.Match(Run("pdfinfo", "-enc UTF-8 \"" + pdf + "\""), "^" + key + @":\s*(.*)$", RegexOptions.Multiline);
			return m.Success ? m.Groups[1].Value.Trim() : null;
		}

		public static int Pages(string pdf)
		{
			return int.Parse(Info(pdf, "Pages"));
		}

		/// <summary>Page size in points, rounded: "842x595".</summary>
		public static string PageSize(string pdf, int page)
		{
			string s = Run("pdfinfo", "-f " + page + " -l " + page + " \"" + pdf + "\"");
			// pdfinfo prints "Page N size: W x H". InvariantCulture parses the "." decimal
			// whatever the machine culture.
			Match m = Regex.Match(s, @"Page\s+" + page + @" size:\s*([\d.]+) x ([\d.]+)");
			return Math.Round(double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)) + "x"
				+ Math.Round(double.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>Lines of pdffonts / pdfimages after their two heading lines.</summary>
		public static string[] Table(string tool, string pdf)
		{
			// Splitting on '\n' with RemoveEmptyEntries drops blank lines before the two heading
			// lines are skipped.
			string[] lines = Run(tool, (tool == "pdfimages" ? "-list " : "") + "\"" + pdf + "\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			string[] rows = new string[Math.Max(0, lines.Length - 2)];
			Array.Copy(lines, 2, rows, 0, rows.Length);
			return rows;
		}

		public static string Save(byte[] bytes, string dir, string name)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, bytes);
			return path;
		}
	}
}
