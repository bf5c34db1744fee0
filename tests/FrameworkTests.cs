/*
 * Unit tests for the framework helpers: parsing and equality on JShort, tamper detection in
 * SecureNumber, BaseData bit flags, the analytics page path printed to the console, the
 * TouchEffect stop and end rules, and FormManager stack order. The assembly attribute turns off
 * parallel runs for every test class. That matters because Printed swaps the process-wide
 * Console.Out, and the game tests share one AppData instance.
 */
using System;
using System.IO;
using System.Linq;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	public class FrameworkTests
	{
		[Fact]
		public void JShortParsesEachRadixAndComparesByValue()
		{
			// "FFFF" in radix 16 comes back as -1, so ParseShort keeps the 16-bit pattern as a
			// signed value and does not reject 65535 as out of range.
			Assert.Equal(-1, JShort.ParseShort("FFFF", 16));
			Assert.Equal(255, JShort.ParseShort("FF", 16));
			Assert.Equal(-123, JShort.ParseShort("-123", 10));
			Assert.Equal(5, JShort.ParseShort("101", 2));
			Assert.Equal(15, JShort.ParseShort("17", 8));
			Assert.True(new JShort(7).Equals(new JShort(7)));
			Assert.False(new JShort(7).Equals(new JShort(8)));
			JShort none = null;
			// Converting a null JShort to short throws NullReferenceException, so the implicit
			// conversion reads through the reference and has no default for null.
			Assert.Throws<NullReferenceException>(() => { short s = none; });
		}

		class SecureInt : SecureNumber
		{
			public SecureInt(long v) : base(v) { }
			public long Value => GetLong();
			/// <summary>
			/// Flips the lowest bit of the protected encoded_ field behind the class's back, so the
			/// next read has to notice a stored value it did not write.
			/// </summary>
			public void Tamper() { encoded_ ^= 1; }
		}

		[Fact]
		public void SecureNumberReadsBackAndCountsATamperingOnce()
		{
			var n = new SecureInt(123456789012L);
			Assert.Equal(123456789012L, n.Value);
			// The hacking count is static and shared by every SecureNumber, so the test compares
			// it before and after rather than checking a fixed number.
			long before = SecureNumber.GetHackingCount();
			n.Tamper();
			long tampered = n.Value;
			Assert.NotEqual(123456789012L, tampered);
			// A second read returns the same tampered value, and the count rose by exactly one
			// over two reads, so one tampering is counted only once.
			Assert.Equal(tampered, n.Value);
			Assert.Equal(before + 1, SecureNumber.GetHackingCount());
		}

		[Fact]
		public void BaseDataFlags()
		{
			var d = new data.BaseData();
			d.FlagOn(3);
			d.FlagOn(31);
			Assert.True(d.Check(3));
			Assert.True(d.Check(31));
			// Bit 31 is the sign bit, so setting flag 31 makes flag_ negative; this shows flag_ is
			// a signed 32-bit value.
			Assert.True(d.flag_ < 0);
			d.FlagOff(3);
			Assert.False(d.Check(3));
			Assert.True(d.Check(31));
		}

		/// <summary>
		/// Restores the previous writer in finally, so output goes back to the console even when
		/// the action throws.
		/// </summary>
		static string Printed(Action a)
		{
			var old = Console.Out;
			var w = new StringWriter();
			Console.SetOut(w);
			try { a(); } finally { Console.SetOut(old); }
			return w.ToString();
		}

		[Fact]
		public void AnalyticsJoinsPathParts()
		{
			// Removing "\r" makes the check hold for both "\n" and "\r\n" line endings; the parts
			// are joined with "/" after a space.
			Assert.EndsWith(" menu/shop\n", Printed(() => analytics.AnalyticsTracker.TrackPageView(true, "menu", "shop")).Replace("\r", ""));
			Assert.EndsWith("UA-XXXXXXXX-X \n", Printed(() => analytics.AnalyticsTracker.TrackPageView(true)).Replace("\r", ""));
		}

		[Fact]
		public void TouchEffectEndsAfter400msAndStopsAVelocityItWouldFlip()
		{
			var e = new surface.TouchEffect(new surface.GameView(), surface.TouchEffect.ID_HUMAN, 10, 10, null);
			e.vx_ = 1;
			e.ax_ = -1000000;
			// The short sleep makes elapsed time nonzero, so the huge negative acceleration would
			// push vx_ from 1 past zero within a single frame.
			System.Threading.Thread.Sleep(5);
			Assert.False(e.Frame());
			// Frame returned false (still running) and set vx_ to 0 instead of letting it change
			// sign.
			Assert.Equal(0, e.vx_);
			// Moving the start time back 400 ms is enough for the next Frame to report the effect
			// as finished.
			e.time_ = JSystem.CurrentTimeMillis() - 400;
			Assert.True(e.Frame());
		}

		class Form : FormBase
		{
			public int inits_;
			/// <summary>
			/// Counts its Init calls so the test can check that Push initialises a form exactly
			/// once.
			/// </summary>
			public override bool Init() { inits_++; return true; }
		}

		[Fact]
		public void FormManagerPushesAndPopsInOrder()
		{
			var fm = new FormManager();
			Form a = new Form(), b = new Form();
			fm.Push(a);
			fm.Push(b);
			Assert.Same(b, fm.GetTopForm());
			Assert.Same(a, fm.GetForm(0));
			Assert.Equal(1, b.inits_);
			fm.Pop();
			Assert.Same(a, fm.GetTopForm());
			fm.RemoveAllForms();
			Assert.Null(fm.GetTopForm());
		}
	}
}
