// Stands in for the Core Processor, the separate Android app (package com.Garnebex.hos.coreprocessor)
// that keeps drivers, logs, trips, signatures and inspections. It takes the app's <Event/> requests from
// the string extra "extra" of intents for com.garnebex.logbook.CoreprocessorService and broadcasts each
// answer as com.garnebex.hours_of_service.HOS_BroadcastReceiver with the answer XML in the extra "extra".
// It starts from seed.xml beside this assembly; its state lives as long as the service does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

namespace CoreProcessor
{
	[Service]
	[IntentFilter(new[] { "com.garnebex.logbook.CoreprocessorService" })]
	public class CoreProcessorService : Service
	{
		const string m_timeFormat = "yyyy/MM/dd HH:mm:ss";
		const string m_dateFormat = "yyyy/MM/dd";
		static readonly CultureInfo m_inv = CultureInfo.InvariantCulture;
		static readonly string[] m_duties = { "OffDuty", "OnDuty", "Driving", "Sleeping" };
		static readonly string[] m_work = { "Driving", "OnDuty" };

		class Entry { public int Id; public DateTime Time; public string Duty, City, State, Note, StopAction; public double Odometer; }
		class Trip { public int JobId; public DateTime Day; public string RefId, CoDriver; public List<string> Equipment; }
		class Signature { public DateTime Time; public string Type, Data; }
		class Driver
		{
			public XElement Info, Cycle;
			public List<Entry> Log = new List<Entry>();
			public Dictionary<DateTime, Signature> Signatures = new Dictionary<DateTime, Signature>();
			public List<Trip> Trips = new List<Trip>();
			public List<XElement> Inspections = new List<XElement>();
			public string UserId { get { return (string)Info.Attribute("UserId"); } }
		}
		class Channel { public Driver Driver; public string Latitude, Longitude, Date; }

		XElement m_seed;
		List<Driver> m_drivers;
		Dictionary<int, Channel> m_channels = new Dictionary<int, Channel>();
		int m_nextChannel = 1, m_nextEntry = 1, m_nextJob = 1;

		public override IBinder OnBind(Intent intent)
		{
			return null;
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			if (m_drivers == null)
				Load();
			XElement request = XElement.Parse(intent.GetStringExtra("extra"));
			int id = (int)request.Attribute("Id");
			int channel = (int?)request.Attribute("Channel") ?? -1;
			string position = id == 400 ? $": position {V(request, "Latitude")}, {V(request, "Longitude")} at {V(request, "Date")}" : "";
			Log.Info("CoreProcessor", $"request {id} on channel {channel}{position}");
			XElement answer = Handle(request, id, channel);
			if (answer != null)
				Send(answer);
			return StartCommandResult.Sticky;
		}

		void Send(XElement answer)
		{
			Intent intent = new Intent("com.garnebex.hours_of_service.HOS_BroadcastReceiver");
			intent.PutExtra("extra", answer.ToString(SaveOptions.DisableFormatting));
			SendBroadcast(intent);
		}

		static XElement Answer(int id, XElement request, bool ack, params object[] body)
		{
			return new XElement("Event", new XAttribute("Id", id), new XAttribute("Tag", (string)request.Attribute("Tag") ?? "2"),
				new XAttribute("Response", ack ? "ACK" : "NAK"), body);
		}

		static string V(XElement e, string name)
		{
			return e?.Element(name)?.Value.Trim() ?? "";
		}

		static DateTime? ParseTime(string text)
		{
			DateTime t;
			return DateTime.TryParse(text, m_inv, DateTimeStyles.None, out t) ? t : (DateTime?)null;
		}

		static string Hours(double minutes)
		{
			int m = (int)Math.Max(0, minutes);
			return $"{m / 60}:{m % 60:00}";
		}

		void Load()
		{
			string path = Path.Combine(Path.GetDirectoryName(typeof(CoreProcessorService).Assembly.Location), "seed.xml");
			if (!File.Exists(path))
				path = Path.Combine(AppContext.BaseDirectory, "seed.xml");
			m_seed = XElement.Load(path);
			DateTime today = DateTime.Today;
			m_drivers = new List<Driver>();
			foreach (XElement x in m_seed.Elements("Driver"))
			{
				Driver d = new Driver { Info = x };
				d.Cycle = m_seed.Elements("Cycle").First(c => (string)c.Attribute("Id") == (string)x.Attribute("Cycle"));
				foreach (XElement day in x.Elements("Day"))
				{
					DateTime date = today.AddDays((int)day.Attribute("Offset"));
					foreach (XElement e in day.Elements("E"))
						d.Log.Add(new Entry { Id = m_nextEntry++, Time = date + TimeSpan.Parse((string)e.Attribute("At"), m_inv), Duty = (string)e.Attribute("Duty"),
							Odometer = (double)e.Attribute("Odometer"), City = (string)e.Attribute("City"), State = (string)e.Attribute("State"), Note = (string)e.Attribute("Note") ?? "", StopAction = "" });
					if (day.Attribute("SignedAt") != null)
						d.Signatures[date] = new Signature { Time = date + TimeSpan.Parse((string)day.Attribute("SignedAt"), m_inv), Type = "Driver", Data = V(m_seed, "SignatureData") };
				}
				foreach (XElement t in x.Elements("Trip"))
					d.Trips.Add(new Trip { JobId = m_nextJob++, Day = today.AddDays((int)t.Attribute("Day")), RefId = (string)t.Attribute("RefId"),
						CoDriver = (string)t.Attribute("CoDriver"), Equipment = t.Elements("Equipment").Select(e => (string)e.Attribute("Id")).ToList() });
				foreach (XElement i in x.Elements("Inspection"))
				{
					string date = today.AddDays((int)i.Attribute("Day")).ToString(m_dateFormat, m_inv) + " ";
					XElement ins = Inspection(i);
					foreach (XElement e in new[] { ins.Element("InsTime"), ins.Element("TimeStamp"), ins.Element("Signature").Element("Date") })
						e.Value = date + e.Value;
					d.Inspections.Add(ins);
				}
				m_drivers.Add(d);
			}
		}

		XElement Handle(XElement request, int id, int channelId)
		{
			Channel channel;
			m_channels.TryGetValue(channelId, out channel);
			if (id == 1)
			{
				m_channels[m_nextChannel] = new Channel();
				return Answer(1, request, true, new XAttribute("Channel", m_nextChannel++));
			}
			if (id == 400)
			{
				if (channel != null)
				{
					channel.Latitude = V(request, "Latitude");
					channel.Longitude = V(request, "Longitude");
					channel.Date = V(request, "Date");
				}
				return null;
			}
			if (channel == null)
				return id == 201 ? null : Answer(id, request, false, "Unknown channel");
			string userId = (string)request.Attribute("UserId"), password = (string)request.Attribute("Password");
			if (id == 200)
			{
				Driver login = m_drivers.FirstOrDefault(x => x.UserId == userId && (string)x.Info.Attribute("Password") == password);
				if (login == null)
					return Answer(200, request, false, "Invalid user id or password");
				channel.Driver = login;
				XElement finished = Answer(203, request, true);
				new Handler().PostDelayed(() => Send(finished), 500);
				return Answer(200, request, true);
			}
			Driver d = channel.Driver;
			if (d == null || d.UserId != userId || (string)d.Info.Attribute("Password") != password)
				return id == 201 ? null : Answer(id, request, false, "Invalid user id or password");
			DateTime today = DateTime.Today;
			DateTime? date = ParseTime(V(request, id == 802 ? "InspectionDate" : id == 300 || id == 301 || id == 302 ? "Date" : "LogDate"));
			switch (id)
			{
				case 201:
					m_channels.Remove(channelId);
					return null;
				case 202:
					return AddEntry(request, d);
				case 206:
				{
					Entry e = d.Log.FirstOrDefault(x => x.Id.ToString(m_inv) == V(request, "Id"));
					if (e == null)
						return Answer(206, request, false, "Unknown log entry");
					if (d.Signatures.ContainsKey(e.Time.Date))
						return Answer(206, request, false, "The log of " + e.Time.ToString(m_dateFormat, m_inv) + " is signed");
					e.Note = V(request, "Note");
					return Answer(206, request, true);
				}
				case 204:
					if (date == null)
						return Answer(204, request, false, "Invalid date");
					return Answer(204, request, true, DayLog(d, date.Value.Date).Select(e => new XElement("LogEntry",
						new XElement("Id", e.Id), new XElement("Time", e.Time.ToString(m_timeFormat, m_inv)), new XElement("UserState", e.Duty),
						new XElement("Odometer", e.Odometer), new XElement("Note", e.Note), new XElement("Signed", d.Signatures.ContainsKey(date.Value.Date) ? "True" : "False"))));
				case 205:
					return Answer(205, request, true, m_seed.Elements("Cycle").Select(Cycle));
				case 209:
					return Answer(209, request, true, Cycle(d.Cycle));
				case 207:
					return Answer(207, request, true, new[] { "UserId", "Name", "HomeTerminal", "Branch", "Address", "TimeZone" }.Select(n => new XElement(n, (string)d.Info.Attribute(n))));
				case 210:
					if (Unsigned(d, today).Any())
						return Answer(210, request, false, "All logs must be signed first");
					return Answer(210, request, true, new XElement("Token", new XAttribute("Expiry", DateTime.Now.AddHours(24).ToString(m_timeFormat, m_inv)),
						Random.Shared.Next(1000000).ToString("D6", m_inv)));
				case 212:
				{
					int days = (int?)request.Attribute("NumberOfDays") ?? 14;
					return Answer(212, request, true, new XElement("RecapList", new XAttribute("NumberOfDays", days), Enumerable.Range(0, days).Reverse().Select(k => today.AddDays(-k)).Select(day =>
						new XElement("Recap", new XElement("Date", day.ToString(m_dateFormat, m_inv)), new XElement("CycleDesc", DayLog(d, day).Count > 0 ? (string)d.Cycle.Attribute("Desc") : "-"),
							new XElement("CycleTotal", Hours(CycleUsed(d, day))), new XElement("DayUsed", Hours(Used(d, day, m_work)))))));
				}
				case 300:
				{
					if (date == null)
						return Answer(300, request, false, "Invalid date");
					Signature s;
					if (!d.Signatures.TryGetValue(date.Value.Date, out s))
						return Answer(300, request, true, new XElement("SignatureData"));
					return Answer(300, request, true, new XElement("SignatureData", new XAttribute("SigningTime", s.Time.ToString(m_timeFormat, m_inv)), s.Data));
				}
				case 301:
					if (date == null)
						return Answer(301, request, false, "Invalid date");
					if (V(request, "SignatureData") == "")
						return Answer(301, request, false, "The signature is empty");
					d.Signatures[date.Value.Date] = new Signature { Time = DateTime.Now, Type = V(request, "SignatureType"), Data = V(request, "SignatureData") };
					return Answer(301, request, true);
				case 302:
					if (date == null)
						return Answer(302, request, false, "Invalid date");
					return Answer(302, request, true, Unsigned(d, date.Value.Date).Select(x => new XElement("Date", x.ToString(m_dateFormat, m_inv))));
				case 401:
					return Place(request);
				case 104:
					return Answer(104, request, true, m_seed.Elements("Equipment").Select(e => new XElement(e)));
				case 105:
					return SetTrip(request, d);
				case 106:
					return Answer(106, request, true, m_seed.Elements("StopAction").Select(e => new XElement(e)));
				case 600:
				case 611:
				{
					if (date == null)
						return Answer(600, request, false, "Invalid date");
					Send(Answer(600, request, true, d.Trips.Where(t => t.Day == date.Value.Date).Select(t => new XElement("Job", new XElement("JobId", t.JobId), new XElement("RefId", t.RefId),
						new XElement("CoDriver", t.CoDriver), new XElement("EquipmentList", t.Equipment.Select(x => new XElement("Equipment", new XAttribute("Id", x))))))));
					return HoursAvailable(request, d);
				}
				case 605:
				case 607:
				{
					if (date == null)
						return Answer(id, request, false, "Invalid date");
					List<Entry> log = DayLog(d, date.Value.Date);
					double start = log.Count > 0 ? log[0].Odometer : 0, end = log.Count > 0 ? log[log.Count - 1].Odometer : 0, personal = 0;
					for (int i = 0; i + 1 < log.Count; i++)
						if (log[i].Duty == "OffDuty")
							personal += log[i + 1].Odometer - log[i].Odometer;
					return Answer(id, request, true, new XElement("StartOfDayOdometer", start), new XElement("EndOfDayOdometer", end),
						new XElement("DistanceTravelled", end - start), new XElement("PersonalUsage", new XElement("Used", personal)));
				}
				case 801:
					return Answer(801, request, true, m_seed.Elements("Category").Select(e => new XElement(e)));
				case 802:
					if (date == null)
						return Answer(802, request, false, "Invalid date");
					return Answer(802, request, true, d.Inspections.Where(i => ParseTime(V(i, "InsTime"))?.Date == date.Value.Date).Select(i => new XElement(i)));
				case 803:
				{
					XElement sent = request.Element("Inspection");
					DateTime? time = ParseTime(V(sent, "InsTime"));
					if (sent == null || time == null)
						return Answer(803, request, false, "No inspection with a time");
					XElement ins = Inspection(sent);
					d.Inspections.RemoveAll(i => V(i, "EquipmentId") == V(ins, "EquipmentId") && ParseTime(V(i, "InsTime")) == time);
					d.Inspections.Add(ins);
					return Answer(803, request, true);
				}
				default:
					return Answer(id, request, false, "Unknown request");
			}
		}

		static XElement Cycle(XElement c)
		{
			return new XElement("Cycle", c.Attribute("Id"), c.Attribute("Desc"));
		}

		// An inspection as 802 answers it, from one in the shape GetDVIRListEvent reads; always signed, always with Defects.
		XElement Inspection(XElement i)
		{
			double odometer;
			double.TryParse(V(i, "Odometer"), NumberStyles.Float, m_inv, out odometer);
			string equipment = V(i, "Equipment");
			if (equipment == "")
				equipment = (string)m_seed.Elements("Equipment").FirstOrDefault(e => (string)e.Attribute("Id") == V(i, "EquipmentId"))?.Attribute("Desc") ?? "";
			XElement s = i.Element("Signature");
			return new XElement("Inspection", new XElement("EquipmentId", V(i, "EquipmentId")), new XElement("InsRowId", V(i, "InsRowId") != "" ? V(i, "InsRowId") : Guid.NewGuid().ToString()),
				new XElement("InsTime", V(i, "InsTime")), new XElement("TimeStamp", V(i, "TimeStamp")), new XElement("Location", V(i, "Location")), new XElement("State", V(i, "State")),
				new XElement("Equipment", equipment), new XElement("Odometer", odometer), new XElement("Signed", "True"),
				new XElement("Defects", i.Element("Defects")?.Elements("InspectionItem").Select(x => new XElement(x))),
				s == null ? null : new XElement("Signature", new XElement("Date", V(s, "Date")), new XElement("SignatureType", V(s, "SignatureType")), new XElement("SignatureData", V(s, "SignatureData"))));
		}

		XElement AddEntry(XElement request, Driver d)
		{
			string duty = V(request, "UserState");
			if (!m_duties.Contains(duty))
				return Answer(202, request, false, "Unknown duty status " + duty);
			DateTime time;
			if (!DateTime.TryParseExact(V(request, "TimeStamp"), m_timeFormat, m_inv, DateTimeStyles.None, out time))
				return Answer(202, request, false, "Invalid time stamp " + V(request, "TimeStamp"));
			double odometer;
			if (!double.TryParse(V(request, "Odometer"), NumberStyles.Float, m_inv, out odometer))
				return Answer(202, request, false, "Invalid odometer " + V(request, "Odometer"));
			if (d.Signatures.ContainsKey(time.Date))
				return Answer(202, request, false, "The log of " + time.ToString(m_dateFormat, m_inv) + " is signed");
			int at = d.Log.FindLastIndex(e => e.Time <= time);
			if (at >= 0 && odometer < d.Log[at].Odometer)
				return Answer(202, request, false, $"Odometer {odometer.ToString(m_inv)} is below the last one ({d.Log[at].Odometer.ToString(m_inv)})");
			XElement location = request.Element("Location");
			d.Log.Insert(at + 1, new Entry { Id = m_nextEntry++, Time = time, Duty = duty, Odometer = odometer, City = V(location, "City"), State = V(location, "State"),
				Note = V(request, "Note"), StopAction = V(request, "StopAction") });
			return Answer(202, request, true);
		}

		XElement SetTrip(XElement request, Driver d)
		{
			List<string> equipment = request.Descendants("Equipment").Select(e => ((string)e.Attribute("Id") ?? e.Value).Trim()).Where(x => x != "").ToList();
			string unknown = equipment.FirstOrDefault(x => !m_seed.Elements("Equipment").Any(e => (string)e.Attribute("Id") == x));
			if (unknown != null)
				return Answer(105, request, false, "Unknown equipment " + unknown);
			Trip trip;
			if (V(request, "JobId") != "")
			{
				trip = d.Trips.FirstOrDefault(t => t.JobId.ToString(m_inv) == V(request, "JobId"));
				if (trip == null)
					return Answer(105, request, false, "Unknown job " + V(request, "JobId"));
			}
			else
			{
				trip = new Trip { JobId = m_nextJob++, Day = DateTime.Today };
				d.Trips.Add(trip);
			}
			trip.RefId = V(request, "RefId");
			trip.CoDriver = V(request, "CoDriver");
			trip.Equipment = equipment;
			return Answer(105, request, true, new XElement("JobId", trip.JobId));
		}

		XElement Place(XElement request)
		{
			double lat, lon;
			if (!double.TryParse(V(request, "Latitude"), NumberStyles.Float, m_inv, out lat) || !double.TryParse(V(request, "Longitude"), NumberStyles.Float, m_inv, out lon))
				return Answer(401, request, false, "Invalid position");
			double k = Math.Cos(lat * Math.PI / 180);
			XElement city = m_seed.Elements("City").OrderBy(c => Math.Pow((double)c.Attribute("Lat") - lat, 2) + Math.Pow(((double)c.Attribute("Lon") - lon) * k, 2)).First();
			return Answer(401, request, true, new XElement("Location", new XElement("City", (string)city.Attribute("Name")), new XElement("State", (string)city.Attribute("State"))));
		}

		XElement HoursAvailable(XElement request, Driver d)
		{
			DateTime today = DateTime.Today;
			var rules = new[] {
				Tuple.Create("Driving", (double)Used(d, today, "Driving"), 11 * 60.0),
				Tuple.Create("On Duty", (double)Used(d, today, m_work), 14 * 60.0),
				Tuple.Create("Cycle", (double)CycleUsed(d, today), (int)d.Cycle.Attribute("Hours") * 60.0) };
			return Answer(601, request, true, new XElement("UserId", d.UserId),
				new XElement("Summary", new XElement("Driving", new XElement("Available", Hours(rules.Min(r => r.Item3 - r.Item2))))),
				new XElement("Rules", rules.Select(r => new XElement("Rule", new XElement("Desc", r.Item1), new XElement("Used", Hours(r.Item2)), new XElement("Available", Hours(r.Item3 - r.Item2))))));
		}

		// The day's entries; the first at 00:00 carries the state in force at midnight when an earlier entry exists.
		List<Entry> DayLog(Driver d, DateTime day)
		{
			List<Entry> log = d.Log.Where(e => e.Time.Date == day).ToList();
			Entry before = d.Log.LastOrDefault(e => e.Time < day);
			if (before != null && day <= DateTime.Today && (log.Count == 0 || log[0].Time > day))
				log.Insert(0, new Entry { Id = 0, Time = day, Duty = before.Duty, Odometer = before.Odometer, Note = "" });
			return log;
		}

		// Whole minutes the driver spent that day in the given states, up to now.
		int Used(Driver d, DateTime day, params string[] duties)
		{
			double minutes = 0;
			DateTime end = day.AddDays(1);
			for (int i = 0; i < d.Log.Count; i++)
			{
				if (!duties.Contains(d.Log[i].Duty))
					continue;
				DateTime from = d.Log[i].Time > day ? d.Log[i].Time : day;
				DateTime to = i + 1 < d.Log.Count ? d.Log[i + 1].Time : DateTime.Now;
				if (to > end)
					to = end;
				if (to > from)
					minutes += (to - from).TotalMinutes;
			}
			return (int)minutes;
		}

		int CycleUsed(Driver d, DateTime day)
		{
			return Enumerable.Range(0, (int)d.Cycle.Attribute("Days")).Sum(k => Used(d, day.AddDays(-k), m_work));
		}

		IEnumerable<DateTime> Unsigned(Driver d, DateTime upTo)
		{
			if (d.Log.Count == 0)
				yield break;
			for (DateTime day = d.Log[0].Time.Date; day <= upTo && day <= DateTime.Today; day = day.AddDays(1))
				if (!d.Signatures.ContainsKey(day))
					yield return day;
		}
	}
}
