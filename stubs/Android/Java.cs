// Stand-in for the Java.Lang and Java.Util types of Mono.Android that the app calls.
using System;
using System.Collections.Generic;

namespace Java.Lang
{
	/// <summary>
	/// Base of every Android object. A string stands for one, as a Java string does.
	/// </summary>
	public class Object : IDisposable
	{
		readonly string text;

		public Object()
		{
		}

		Object(string text)
		{
			this.text = text;
		}

		public static implicit operator Object(string text)
		{
			return text == null ? null : new Object(text);
		}

		public override string ToString()
		{
			return text ?? base.ToString();
		}

		public virtual void Dispose()
		{
		}
	}

	public static class JavaSystem
	{
		public static long CurrentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}

namespace Java.Util
{
	public enum CalendarField
	{
		Year = 1,
		Month = 2,
		DayOfMonth = 5,
		HourOfDay = 11,
		Minute = 12,
		Second = 13
	}

	public class TimeZone : Java.Lang.Object
	{
		public static TimeZone Default { get; } = new TimeZone();
	}

	/// <summary>
	/// Starts at the current local time (months counted from 0, as in Java); Set and Add change one
	/// field, and a field past its range carries into the next, as Java's lenient calendar does.
	/// </summary>
	public class Calendar : Java.Lang.Object
	{
		readonly Dictionary<CalendarField, int> fields = new Dictionary<CalendarField, int>();

		public static Calendar GetInstance(TimeZone zone)
		{
			var now = DateTime.Now;
			var calendar = new Calendar();
			calendar.fields[CalendarField.Year] = now.Year;
			calendar.fields[CalendarField.Month] = now.Month - 1;
			calendar.fields[CalendarField.DayOfMonth] = now.Day;
			calendar.fields[CalendarField.HourOfDay] = now.Hour;
			calendar.fields[CalendarField.Minute] = now.Minute;
			calendar.fields[CalendarField.Second] = now.Second;
			return calendar;
		}

		public void Set(CalendarField field, int value)
		{
			fields[field] = value;
		}

		public void Add(CalendarField field, int amount)
		{
			fields[field] += amount;
		}

		public long TimeInMillis
		{
			get
			{
				var local = new DateTime(fields[CalendarField.Year], 1, 1).AddMonths(fields[CalendarField.Month]).AddDays(fields[CalendarField.DayOfMonth] - 1)
					.AddHours(fields[CalendarField.HourOfDay]).AddMinutes(fields[CalendarField.Minute]).AddSeconds(fields[CalendarField.Second]);
				return new DateTimeOffset(local).ToUnixTimeMilliseconds();
			}
		}
	}
}
