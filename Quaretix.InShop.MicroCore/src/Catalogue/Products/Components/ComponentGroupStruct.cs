/*
 * Holds a component group's ISObject data and attributes, plus its language-dependent name.
 * ComponentGroupName refers by key to a language-dependent record and an ISObject, and
 * ComponentGroupNameData carries those alongside the name row.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Catalogue.Products.Components
{
	public struct ComponentGroupData
	{
		public ISObjectData ISObjectData;
		public ComponentGroupAttributes ComponentGroup;
	}

	public struct ComponentGroupName
	{
		public Int32 IDComponentGroupName;
		public Int32 IDLanguageDependant; //FK
		public Int32 IDISObject; //FK

	}
	public struct ComponentGroupNameData
	{
		public ISObjectData ISObjectData;
		public LangDependantData LanguageDependantData;
		public ComponentGroupName ComponentGroupName;
	}
}
