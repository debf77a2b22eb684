namespace Common
{
	/// <summary>
	/// The operation a screen asks of a business class: a new record, a change or a removal.
	/// The business classes and the data classes name the same operation differently
	/// (Insert/New/Add/Original, Update/Modify/Edit, ...), so each name is an alias of one of
	/// three values.
	/// </summary>
	public enum EntryEnum
	{
		New = 1,
		NEW = New,
		Insert = New,
		Add = New,
		Save = New,
		RecordInsert = New,
		Original = New,

		Modify = 2,
		Update = Modify,
		UPDATE = Modify,
		Edit = Modify,
		RecordUpdate = Modify,

		Delete = 3,
		DELETE = Delete,
		RecordDelete = Delete
	}
}
