using System;

namespace SeldaNor
{
    /// <summary>
    /// Struct holding all data in database under pair Vlastnosti2Struct-Vlastnost
    /// </summary>
    public class VlastnostiDataStruct
    {
        /// <summary>
        /// Table Vlastnosti2Struct PK
        /// </summary>
        public Guid Vlastnosti2StructID { get; set; }

        /// <summary>
        /// Table Vlastnosti2Struct FK
        /// </summary>
        public Guid StructID { get; set; }

        /// <summary>
        /// Table Vlastnosti2Struct FK
        /// </summary>
        public Guid Vlastnost { get; set; }

        /// <summary>
        /// Constructor - set all guids to empty
        /// </summary>
        public VlastnostiDataStruct()
        {
            // Guid.Empty marks each link as not yet set.
            Vlastnosti2StructID = Guid.Empty;
            StructID = Guid.Empty;
            Vlastnost = Guid.Empty;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="vds"></param>
        public VlastnostiDataStruct(VlastnostiDataStruct vds)
        {
            // Copies the three ids, so the new instance can change without affecting the source.
            Vlastnosti2StructID = vds.Vlastnosti2StructID;
            StructID = vds.StructID;
            Vlastnost = vds.Vlastnost;
        }
    }

    /// <summary>
    /// Class holding ID and Text
    /// </summary>
    public class CBItem
    {
        /// <summary>
        /// ID of item
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Text of item
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CBItem()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="anID"></param>
        /// <param name="aText"></param>
        public CBItem(Guid anID, string aText)
        {
            // Id and display text for a combo box entry.
            ID = anID;
            Text = aText;
        }
    }
}
