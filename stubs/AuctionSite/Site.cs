// Stand-in for the auction site behind the auction web service: its users (sellers with a WebAPI
// key, buyers), category tree, auction attributes (parameters by number), the sellers' auctions with
// their checks and fees, and the deals buyers make. Kept in memory; the seed comes from site.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace AuctionSite
{
	sealed class User
	{
		public int Id { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }
		public string WebApiKey { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string Street { get; set; }
		public string City { get; set; }
		public string PostCode { get; set; }
	}

	sealed class Category
	{
		public int Id { get; set; }
		public int ParentId { get; set; }
		public string Name { get; set; }
		public int Position { get; set; }
	}

	sealed class Option
	{
		public string Value { get; set; }
		public string Description { get; set; }
	}

	sealed class Attribute
	{
		public int Fid { get; set; }
		public int CategoryId { get; set; }
		/// <summary>1 text, 2 whole number, 3 decimal number, 4/5/7 one option, 6 sum of option bits, 8 long text, 9 date and time, 13 date, 16 picture</summary>
		public int Type { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string Unit { get; set; }
		public string DefaultValue { get; set; }
		public bool Required { get; set; }
		public List<Option> Options { get; set; } = new List<Option>();
	}

	/// <summary>A delivery way: three attributes, first piece price (First), next piece price (First+100), pieces per parcel (First+200).</summary>
	sealed class DeliveryWay
	{
		public int First { get; set; }
		public string Title { get; set; }
	}

	sealed class SiteData
	{
		public int Port { get; set; } = 14380;
		public int CountryCode { get; set; }
		public string CategoryVersion { get; set; }
		public string AttributeVersion { get; set; }
		/// <summary>Days of each option value of the duration attribute (fid 4).</summary>
		public Dictionary<string, int> DurationDays { get; set; } = new Dictionary<string, int>();
		public int MaxPictureBytes { get; set; } = 50000;
		public List<User> Users { get; set; } = new List<User>();
		public List<Category> Categories { get; set; } = new List<Category>();
		public List<Attribute> Attributes { get; set; } = new List<Attribute>();
		public List<DeliveryWay> DeliveryWays { get; set; } = new List<DeliveryWay>();
	}

	sealed class Auction
	{
		public long Id;
		public int SellerId;
		public int LocalId;
		public Dictionary<int, string> Fields;
		public int CategoryId;
		public string Title;
		public int QuantityStart, QuantityLeft;
		public double StartPrice, BuyNowPrice, Price, Fee;
		public DateTime Begin, End;
		public bool Cancelled;
	}

	sealed class Deal
	{
		public long DealId;
		public int EventType;
		public long AuctionId;
		public User Buyer;
		public int Quantity;
		public double Price;
		public DateTime Time;
	}

	/// <summary>Check failure: its message goes back to the client as the request's error.</summary>
	sealed class SiteException : Exception
	{
		public SiteException(string message) : base(message) { }
	}

	sealed class Site
	{
		// parameters of an auction the site reads itself
		const int TITLE = 1, CATEGORY = 2, BEGINDATE = 3, DURATION = 4, AMOUNT = 5, STARTPRICE = 6, RESERVEDPRICE = 7, BUYNOW = 8, PICTURE = 16;
		// auction states as the service reports them: waiting for its start, running, ended
		public const int WAITING = 1, RUNNING = 2, ENDED = 3;
		// deal events
		public const int WIN = 1;

		readonly SiteData data;
		readonly Dictionary<string, int> sessions = new Dictionary<string, int>();
		readonly List<Auction> auctions = new List<Auction>();
		readonly List<Deal> deals = new List<Deal>();
		long nextAuctionId = 1000001, nextDealId = 5000001;
		public readonly object Sync = new object();

		public Site(SiteData data)
		{
			this.data = data;
			foreach (DeliveryWay way in data.DeliveryWays)
			{
				data.Attributes.Add(new Attribute { Fid = way.First, Type = 3, Title = way.Title + " - první kus", Unit = "Kč" });
				data.Attributes.Add(new Attribute { Fid = way.First + 100, Type = 3, Title = way.Title + " - další kus", Unit = "Kč" });
				data.Attributes.Add(new Attribute { Fid = way.First + 200, Type = 2, Title = way.Title + " - kusů v balíku", Unit = "ks" });
			}
		}

		public static SiteData Load(string file)
		{
			return JsonSerializer.Deserialize<SiteData>(File.ReadAllText(file),
				new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
		}

		public SiteData Data { get { return data; } }

		static string Hash(string password)
		{
			return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
		}

		/// <summary>Seller login: user name, Base64 SHA-256 of the password, the user's WebAPI key, and the site's country when given.</summary>
		public string Login(string login, string passwordHash, string webApiKey, int countryCode)
		{
			User user = data.Users.FirstOrDefault(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));
			if (user == null || user.WebApiKey == null || Hash(user.Password) != passwordHash)
				throw new SiteException("Neplatné přihlašovací jméno nebo heslo.");
			if (user.WebApiKey != webApiKey)
				throw new SiteException("Neplatný klíč WebAPI.");
			if (countryCode > 0 && countryCode != data.CountryCode)
				throw new SiteException("Účet nepatří k této zemi.");
			string session = Guid.NewGuid().ToString("N");
			sessions[session] = user.Id;
			return session;
		}

		public int Seller(string session)
		{
			int id;
			if (session == null || !sessions.TryGetValue(session, out id))
				throw new SiteException("Neplatná relace, přihlaste se znovu.");
			return id;
		}

		public List<Category> Categories { get { return data.Categories; } }
		public List<Attribute> Attributes { get { return data.Attributes; } }

		IEnumerable<int> CategoryPath(int categoryId)
		{
			Category c = data.Categories.FirstOrDefault(x => x.Id == categoryId);
			while (c != null)
			{
				yield return c.Id;
				c = data.Categories.FirstOrDefault(x => x.Id == c.ParentId);
			}
		}

		static double Number(string value)
		{
			double d;
			return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : double.NaN;
		}

		/// <summary>The listing fee: by the highest price of the auction and each picture.</summary>
		static double Fee(Auction a)
		{
			double price = Math.Max(a.StartPrice, a.BuyNowPrice);
			double fee = price < 100 ? 1 : price < 1000 ? 3 : 5;
			if (a.Fields.ContainsKey(PICTURE)) fee += 0.5;
			return fee;
		}

		/// <summary>The site's rules for a new auction; the auction as it would be listed, or a SiteException.</summary>
		public Auction Check(int sellerId, IList<KeyValuePair<int, string>> fields)
		{
			Auction a = new Auction { SellerId = sellerId, Fields = new Dictionary<int, string>() };
			foreach (KeyValuePair<int, string> f in fields)
				a.Fields[f.Key] = f.Value;
			string value;

			a.Title = a.Fields.TryGetValue(TITLE, out value) ? value.Trim() : "";
			if (a.Title.Length == 0) throw new SiteException("Chybí název aukce.");
			if (a.Title.Length > 50) throw new SiteException("Název aukce je delší než 50 znaků.");

			int categoryId;
			if (!a.Fields.TryGetValue(CATEGORY, out value) || !int.TryParse(value, out categoryId) || !data.Categories.Any(c => c.Id == categoryId))
				throw new SiteException("Kategorie aukce neexistuje.");
			if (data.Categories.Any(c => c.ParentId == categoryId))
				throw new SiteException("Aukci lze vystavit jen v konečné kategorii.");
			a.CategoryId = categoryId;
			List<int> path = CategoryPath(categoryId).ToList();

			foreach (KeyValuePair<int, string> f in a.Fields)
			{
				Attribute attr = data.Attributes.FirstOrDefault(x => x.Fid == f.Key && (x.CategoryId == 0 || path.Contains(x.CategoryId)));
				if (attr == null) throw new SiteException(string.Format("Parametr {0} v této kategorii neexistuje.", f.Key));
				CheckValue(attr, f.Value);
			}
			foreach (Attribute attr in data.Attributes.Where(x => x.Required && (x.CategoryId == 0 || path.Contains(x.CategoryId))))
				if (!a.Fields.ContainsKey(attr.Fid))
					throw new SiteException(string.Format("Chybí povinný parametr \"{0}\".", attr.Title));

			a.QuantityStart = a.QuantityLeft = (int)Number(a.Fields[AMOUNT]);
			if (a.QuantityStart < 1) throw new SiteException("Počet kusů musí být alespoň 1.");
			a.StartPrice = a.Fields.TryGetValue(STARTPRICE, out value) ? Math.Max(Number(value), 0) : 0;
			a.BuyNowPrice = a.Fields.TryGetValue(BUYNOW, out value) ? Math.Max(Number(value), 0) : 0;
			if (a.StartPrice <= 0 && a.BuyNowPrice <= 0) throw new SiteException("Aukce nemá vyvolávací cenu ani cenu Kup teď.");
			if (a.StartPrice > 0 && a.BuyNowPrice > 0 && a.BuyNowPrice <= a.StartPrice)
				throw new SiteException("Cena Kup teď musí být vyšší než vyvolávací cena.");
			if (a.Fields.TryGetValue(RESERVEDPRICE, out value) && Number(value) > 0 && Number(value) < a.StartPrice)
				throw new SiteException("Minimální cena nesmí být nižší než vyvolávací cena.");
			a.Price = a.StartPrice > 0 ? a.StartPrice : a.BuyNowPrice;

			DateTime now = DateTime.Now;
			a.Begin = a.Fields.TryGetValue(BEGINDATE, out value) && value.Length > 0
				? DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime() : now;
			if (a.Begin < now) a.Begin = now;
			if (a.Begin > now.AddDays(30)) throw new SiteException("Aukci lze naplánovat nejvýše 30 dní dopředu.");
			a.End = a.Begin.AddDays(data.DurationDays[a.Fields[DURATION]]);
			a.Fee = Fee(a);
			return a;
		}

		void CheckValue(Attribute attr, string value)
		{
			switch (attr.Type)
			{
				case 2:
					int i;
					if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
						throw new SiteException(string.Format("Parametr \"{0}\" není celé číslo.", attr.Title));
					break;
				case 3:
					if (double.IsNaN(Number(value)))
						throw new SiteException(string.Format("Parametr \"{0}\" není číslo.", attr.Title));
					break;
				case 4: case 5: case 7:
					if (!attr.Options.Any(o => o.Value == value))
						throw new SiteException(string.Format("Parametr \"{0}\" nemá možnost {1}.", attr.Title, value));
					break;
				case 6:
					int bits, all = attr.Options.Sum(o => int.Parse(o.Value, CultureInfo.InvariantCulture));
					if (!int.TryParse(value, out bits) || bits < 0 || (bits & ~all) != 0)
						throw new SiteException(string.Format("Parametr \"{0}\" má neplatnou kombinaci {1}.", attr.Title, value));
					break;
				case 9: case 13:
					DateTime d;
					if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out d))
						throw new SiteException(string.Format("Parametr \"{0}\" není datum.", attr.Title));
					break;
				case 16:
					byte[] picture;
					try { picture = Convert.FromBase64String(value); }
					catch (FormatException) { throw new SiteException("Obrázek není v base64."); }
					if (picture.Length > data.MaxPictureBytes)
						throw new SiteException(string.Format("Obrázek je větší než {0} bajtů.", data.MaxPictureBytes));
					bool jpeg = picture.Length > 2 && picture[0] == 0xFF && picture[1] == 0xD8;
					bool png = picture.Length > 4 && picture[0] == 0x89 && picture[1] == 0x50 && picture[2] == 0x4E && picture[3] == 0x47;
					if (!jpeg && !png) throw new SiteException("Obrázek musí být JPEG nebo PNG.");
					break;
			}
		}

		/// <summary>Lists the checked auction; the same seller's auction of the same local id is listed once.</summary>
		public Auction NewAuction(int sellerId, IList<KeyValuePair<int, string>> fields, int localId)
		{
			Auction a = Check(sellerId, fields);
			Auction listed = localId > 0 ? auctions.FirstOrDefault(x => x.SellerId == sellerId && x.LocalId == localId && !x.Cancelled) : null;
			if (listed != null) return listed;
			a.Id = nextAuctionId++;
			a.LocalId = localId;
			auctions.Add(a);
			return a;
		}

		public Auction Find(int sellerId, long id)
		{
			Auction a = auctions.FirstOrDefault(x => x.Id == id && x.SellerId == sellerId);
			if (a == null) throw new SiteException(string.Format("Aukce {0} neexistuje.", id));
			return a;
		}

		public static int State(Auction a)
		{
			DateTime now = DateTime.Now;
			if (a.Cancelled || a.QuantityLeft == 0 || now >= a.End) return ENDED;
			return now < a.Begin ? WAITING : RUNNING;
		}

		public void Cancel(int sellerId, long id)
		{
			Auction a = Find(sellerId, id);
			if (State(a) == ENDED) throw new SiteException(string.Format("Aukce {0} již skončila.", id));
			a.Cancelled = true;
			a.End = DateTime.Now;
		}

		/// <summary>A buyer buys pieces of a running auction for its Buy now price: a deal (event WIN).</summary>
		public Deal Buy(long auctionId, string buyerLogin, int quantity)
		{
			Auction a = auctions.FirstOrDefault(x => x.Id == auctionId);
			if (a == null) throw new SiteException(string.Format("Aukce {0} neexistuje.", auctionId));
			User buyer = data.Users.FirstOrDefault(u => string.Equals(u.Login, buyerLogin, StringComparison.OrdinalIgnoreCase));
			if (buyer == null || buyer.Id == a.SellerId) throw new SiteException("Neznámý kupující.");
			if (State(a) != RUNNING) throw new SiteException("Aukce neprobíhá.");
			if (a.BuyNowPrice <= 0) throw new SiteException("Aukce nemá cenu Kup teď.");
			if (quantity < 1 || quantity > a.QuantityLeft) throw new SiteException("Tolik kusů aukce nenabízí.");
			a.QuantityLeft -= quantity;
			a.Price = a.BuyNowPrice;
			Deal deal = new Deal { DealId = nextDealId++, EventType = WIN, AuctionId = a.Id, Buyer = buyer, Quantity = quantity, Price = a.BuyNowPrice, Time = DateTime.Now };
			deals.Add(deal);
			return deal;
		}

		public IEnumerable<Deal> Deals(int sellerId)
		{
			return deals.Where(d => auctions.Any(a => a.Id == d.AuctionId && a.SellerId == sellerId)).OrderBy(d => d.DealId);
		}
	}
}
