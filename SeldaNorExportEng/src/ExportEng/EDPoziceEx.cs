/*
 * Defines a hardware group entry, whose Oznaceni reads as Klic, " / ", Nazev, e.g. "K1 / Basic",
 * and a position type that adds a list of such groups and a price.
 */
using System;
using System.Collections.Generic;

namespace SeldaNor.ExportEng
{
	public class EDSkupiny
	{
		public string Otvirka;
		public string Krytka;
		public string Klic;
		public string Nazev;
		public Guid SkupinaID;
		public string Oznaceni
		{
			get
			{
				return String.Format(this.Klic + " / " + this.Nazev);
			}
		}
		public EDSkupiny():base()
		{
		}
	}

	public class EDPoziceEx:EDCeny
	{
		public List<EDSkupiny> Skupiny;
		public double Cena;
		public EDPoziceEx()
		{
			this.Skupiny = new List<EDSkupiny>();
		}
	}
}
