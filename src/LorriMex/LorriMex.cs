/*
 * Two groups of static helpers: extension methods on strings, lists and rectangles that turn
 * out-of-range slicing into shorter or empty results, and a Util class for message boxes, a beep,
 * file sizes, multi-monitor capture, number parsing with fallbacks, and size and money text.
 * GetScreenAsBmp relies on MinOf and MaxOf to build the bounding box of all monitors.
 * EnhancedWebClient keeps one cookie container per instance and attaches it to every HTTP request,
 * so cookies from one response go out with later requests. FetchWebPageText uses a plain WebClient
 * instead, so no cookies carry over between its calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Security;
using Microsoft.Win32;
using System.Media;

namespace LorriMex
{
	/// <summary>
	/// an assortment of helper functions
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Does this rect intersect with the one supplied.
		/// </summary>
		/// <param name="Rect">the rect to test for intersection</param>
		/// <returns>true - at least one point intersects, false - no intersections</returns>
		public static bool IntersectsWith(this Rectangle t, Rectangle Rect)
		{
			// Edges are compared inclusively, and Right and Bottom are one past the last pixel, so
			// rectangles that only touch count as intersecting: (0,0,10,10) and (10,0,5,5) give 10
			// >= 10 and return true.
			return (t.Left <= Rect.Right && t.Right >= Rect.Left &&
					t.Top <= Rect.Bottom && t.Bottom >= Rect.Top);
		}
		
		/// <summary>
		/// Does this collection contain any actual items
		/// </summary>
		/// <param name="list">list to test</param>
		/// <returns>true - collection empty</returns>
		public static bool IsEmpty(this IList list)
		{
			// Count is read directly, so the list must not be null.
			return list.Count == 0;
		}
		
		/// <summary>
		/// Does this collection contain any actual items
		/// </summary>
		/// <param name="list">list to test</param>
		/// <returns>true - collection has items</returns>
		public static bool IsNotEmpty(this IList list)
		{
			return list.Count != 0;
		}
		
		/// <summary>
		/// Peek at the value on the stack but don't pop it off
		/// </summary>
		/// <param name="list">stack to peek at</param>
		/// <param name="Offset">0 - top item, 1 - next item, etc</param>
		/// <returns>the item at the top (or the offset) of the stack</returns>
		public static T Peek<T>(this List<T> list, int Offset = 0)
		{
			// The end of the list is the stack top: with 5 items, Offset 0 reads index 4 and
			// Offset 1 reads index 3; an Offset of Count or more gives a negative index and the
			// indexer throws.
			return list[list.Count-(Offset+1)];
		}

		/// <summary>
		/// Does this string contain nothing
		/// </summary>
		/// <param name="list">string to test</param>
		/// <returns>true - string empty</returns>
		public static bool IsEmpty(this string str)
		{
			return str.Length == 0;
		}
		
		/// <summary>
		/// Does this string contain any actual characters
		/// </summary>
		/// <param name="list">string to test</param>
		/// <returns>true - string has characters</returns>
		public static bool IsNotEmpty(this string str)
		{
			return str.Length > 0;
		}
		
		/// <summary>
		/// Returns the leftmost N characters from a string.
		/// .NET reports an error if N is out of range. This extension function
		/// actually checks for this and reduces N to what is there 
		/// if N is too large.
		/// 
		/// If n is less than 1, then the empty string is returned.
		/// </summary>
		/// <param name="s">the string to pluk left chars from</param>
		/// <param name="n">the number of chars</param>
		/// <returns>string upto N characters, might be empty</returns>
		public static string Left(this string s, int n)
		{
			// Null and non-positive lengths both collapse to an empty string; "abc".Left(5)
			// returns "abc" and Left(0) returns "".
			if (s == null || n < 1) return "";
			if (n > s.Length) return s;
			return s.Substring(0, n);
		}
		
		/// <summary>
		/// Returns the rightmost N characters from a string.
		/// .NET reports an error if N is out of range. This extension function
		/// actually checks for this and reduces N to what is there 
		/// if N is too large.
		/// 
		/// If n is less than 1, then the empty string is returned.
		/// </summary>
		/// <param name="s">the string to pluk left chars from</param>
		/// <param name="n">the number of chars</param>
		/// <returns>string upto N characters, might be empty</returns>
		public static string Right(this string s, int n)
		{
			if ( s == null || n < 1 ) return "";
			if ( n > s.Length ) return s;
			// Takes from index Length-n, so "hello".Right(3) starts at 2 and gives "llo".
			return s.Substring(s.Length-n, n);
		}

		/// <summary>
		/// Only the end is clamped: if Start+n runs past the end, the rest from Start is returned,
		/// so "hello".Mid(3,10) gives "lo"; Start itself must lie within the string or Substring
		/// throws.
		/// </summary>
		public static string Mid(this string s, int Start, int n)
		{
			if (s == null || n < 1) return "";
			if (Start + n > s.Length) return s.Substring(Start);
			return s.Substring(Start,n);
		}
		
		public static string Mid(this string s, int Start)
		{
			if ( s == null ) return "";
			// Start at or past the end gives "" instead of throwing, so "abc".Mid(3) returns ""; a
			// negative Start is not clamped.
			if ( Start >= s.Length ) return "";
			return s.Substring(Start);
		}
	}

	public class Util
	{
		/// <summary>
		/// Gets the desktop window handle.
		/// </summary>
		/// <returns>IntPtr that is the desktop window handle.</returns>
		[DllImport("user32.dll")]
		static extern IntPtr GetDesktopWindow();
		
		[DllImport("User32.dll")]
		static extern bool MessageBeep(UInt32 beepType);
		
		/// <summary>
		/// Returns the full path of a path and file name.
		/// </summary>
		/// <param name="Path">path - c:\foo or c:\foo\</param>
		/// <param name="Filename">filename</param>
		/// <returns>Full path - c:\foo\file.txt </returns>
		public static string JoinPathAndName(string Path, string Filename)
		{
			// A null or empty Path returns Filename unchanged; only a trailing backslash is
			// detected, so "c:\foo" and "c:\foo\" both join to "c:\foo\file.txt".
			if (String.IsNullOrEmpty(Path)) return Filename;
			string s = Path;
			if (!s.EndsWith("\\")) s += "\\";
			return s + Filename;
		}
		
		/// <summary>
		/// Displays a Yes/No message box.
		/// </summary>
		/// <param name="Text">Text to display</param>
		/// <returns>true - yes, false - no</returns>
		public static bool YesNoBox(string Text)
		{
			// Blocks until the user answers; any result other than Yes yields false.
			return MessageBox.Show(Text,
								   "Question",
								   MessageBoxButtons.YesNo,
								   MessageBoxIcon.Question) == DialogResult.Yes;
		}
		
		public static void OkBox(string Text)
		{
			MessageBox.Show(Text,
							"Note",
							MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
		}
		
		public static void ErrorBox(string Text)
		{
			MessageBox.Show(Text,
							"Error",
							MessageBoxButtons.OK,
							MessageBoxIcon.Stop);
		}
		
		public static double DivideInts(int n, int d)
		{
			// Both operands are cast before dividing so the fraction is kept: DivideInts(1,2)
			// gives 0.5 where integer division would give 0; a d of zero gives Infinity or NaN
			// rather than an exception.
			return (double)n / (double)d;
		}
		
		/// <summary>
		/// Getsthe size of a file.
		/// </summary>
		/// <param name="Path">full path - c:\foo\bar.txt</param>
		/// <returns>-1 if the file doesn't exist, otherwise size in bytes</returns>
		public static long FileSize(string Path)
		{
			FileInfo fi = new FileInfo(Path);
			// A missing file is reported as -1 so callers can tell it from an empty file, which
			// returns 0.
			if ( ! fi.Exists ) return -1;
			return fi.Length;
		}

		// get a bitmap of the virtual desktop in all its sprawling glory
		// as multiple monitors are on the machine, we need to handle this
		// right
		public static Bitmap GetScreenAsBmp()
		{
			// The extents start at zero, so the box always contains the primary screen's origin;
			// monitors left of or above it make l or t negative.
			Int32 l = 0;
			Int32 r = 0;
			Int32 t = 0;
			Int32 b = 0;
			foreach(Screen s in Screen.AllScreens)
			{
				l = MinOf(l, s.Bounds.Left);
				r = MaxOf(r, s.Bounds.Right);
				t = MinOf(t, s.Bounds.Top);
				b = MaxOf(b, s.Bounds.Bottom);
			}
			// Example: a 1920x1080 primary with a 1280x1024 monitor to its left gives l=-1280,
			// r=1920, t=0, b=1080, so a 3200x1080 bitmap.
			Bitmap bmp = new Bitmap(r-l, b-t);
			Graphics gr = Graphics.FromImage(bmp);
			// Copies from virtual-desktop point (l,t) into the bitmap's top-left corner, so
			// negative screen coordinates map to pixel 0; the returned Bitmap belongs to the
			// caller, who must dispose it.
			gr.CopyFromScreen(l, t, 0, 0, new Size(r-l, b-t));
			gr.Dispose();
			return bmp;
		}

		/// <summary>
		/// returns the lesser of two numbers
		/// </summary>
		/// <param name="a">first number</param>
		/// <param name="b">second number</param>
		/// <returns>the lesser of the two numbers</returns>
		public static int MinOf(int a, int b)
		{
			if (a < b) return a;
			return b;
		}

		/// <summary>
		/// returns the greater of two numbers
		/// </summary>
		/// <param name="a">first number</param>
		/// <param name="b">second number</param>
		/// <returns>the greater of the two numbers</returns>
		public static int MaxOf(int a, int b)
		{
			if (a > b) return a;
			return b;
		}

		/// <summary>
		/// plays the standard beeps
		/// </summary>
		public static void Beep()
		{
			MessageBeep(0);
		}
		
		/// <summary>
		/// Converts a string to an int, but won't raise an error
		/// </summary>
		/// <param name="Number">number string to convert</param>
		/// <param name="Def">number to return if string is not a number</param>
		/// <returns>Number or Def is conversion fails</returns>
		public static int StrToIntDef(string Number, int Def)
		{
			int res;
			// TryParse uses the current culture; null, blank, decimal text such as "12.5", or
			// values outside Int32 all yield Def.
			if (Int32.TryParse(Number, out res)) return res;
			return Def;
		}
		
		/// <summary>
		/// Converts a string to a double, but won't raise an error
		/// </summary>
		/// <param name="Number">number string to convert</param>
		/// <param name="Def">number to return if string is not a number</param>
		/// <returns>Number or Def is conversion fails</returns>
		public static double StrToDoubleDef(string Number, double Def)
		{
			double res;
			// Parsing follows the current culture's separators; null or unparsable text yields
			// Def.
			if ( Double.TryParse(Number, out res) ) return res;
			return Def;
		}
		
		/// <summary>
		/// Converts a memory size to a shorthand, rounded, human version.
		/// Format:
		/// under 5,000 (L), just return the number as text
		/// under 1,000,000 (L), return in kb ( i >> 10)
		/// under 10,000,000 (L), return in mb with 1 decimal place (between 1-9.9MB)
		/// any other value, return (rounded) in MB
		/// </summary>
		/// <param name="Size">size to convert</param>
		/// <returns>formatted memory string</returns>
		public static string FormatMemory(int Size)
		{
			// Widening to long keeps every int value, so both overloads format identically.
			return FormatMemory((long)Size);
		}
		
		/// <summary>
		/// Converts a memory size to a shorthand, rounded, human version.
		/// </summary>
		/// <param name="Size">size to convert</param>
		/// <returns>formatted memory string</returns>
		public static string FormatMemory(long Size)
		{
			// Worked thresholds: 4999 gives "4999"; 5000 shifted right by 10 gives "4KB"; 999999
			// gives "976KB"; 1000000 divided by 1048576 is 0.95 and prints "1.0MB"; 9999999 gives
			// "9.5MB"; 10000000 shifted right by 20 gives "9MB". Negative sizes always take the
			// first branch.
			if (Size < 5000L) return Size.ToString();
			if (Size < 1000000L) return (Size>>10).ToString()+"KB";
			if (Size < 10000000L) return ((double)Size / 1048576.0).ToString("0.0")+"MB";
			return (Size >> 20).ToString()+"MB";
		}

		/// <summary>
		/// Converts a number into a money string. This is fixed to two decimal places.
		/// </summary>
		/// <param name="Amount">number to convert</param>
		/// <returns>an amount formatted to two decimal places</returns>
		public static string FormatMoney(double Amount)
		{
			// Rounds to two places with the current culture's decimal separator: 3.456 gives
			// "3.46" and 2 gives "2.00".
			return Amount.ToString("0.00");
		}

		/// <summary>
		/// Returns if a string is a legal number - Double
		/// </summary>
		/// <param name="Txt"></param>
		/// <returns></returns>
		public static bool IsNumeric(string Txt)
		{
			Double res;
			// Uses the same parse as StrToDoubleDef, so whatever that accepts counts as numeric
			// here.
			return Double.TryParse(Txt, out res);
		}

		/// <summary>
		/// fetched a web page
		/// </summary>
		/// <param name="Url">Url to fetch</param>
		/// <returns>the contents of that web page as a string</returns>
		public static string FetchWebPageText(string Url)
		{
			string s;
			using ( WebClient web = new WebClient() )
			{
				// Network or HTTP errors propagate as WebException; the using block disposes the
				// client either way.
				s = web.DownloadString(Url);
			}
			return s;
		}
	}

	/// <summary>
	/// A subclass that allows access the cookies from a web client
	/// </summary>
	public class EnhancedWebClient : WebClient
	{
		/// <summary>
		/// Gives us access to the cookies - why they are not there by default is beyond me
		/// </summary>
		public CookieContainer Cookies { get { return this._Container; } }

		/// <summary>
		/// Set the cookies for each request
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		protected override WebRequest GetWebRequest(Uri address)
		{
			// Only HTTP and HTTPS requests are HttpWebRequest, so other schemes such as ftp or
			// file get no cookies.
			var request = base.GetWebRequest(address);
			if (request is HttpWebRequest)
			{
				(request as HttpWebRequest).CookieContainer = this._Container;
			}
			return request;
		}

		/// <summary>
		/// One container lives as long as this client, so every request shares it; readonly keeps
		/// the Cookies property pointing at the same object.
		/// </summary>
		private readonly CookieContainer _Container = new CookieContainer();
	}
}
