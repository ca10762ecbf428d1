/*
 * Plain data holders for a free-design print layout. zDataRow describes one element placed on the
 * page: what kind it is, which table and field feed it, where it sits and how it is styled. It is
 * written to and read from the layout XML, with Font and Color carried through string companion
 * properties. zImageInfo pairs a table and field number with a name and a size, and DataStruct has
 * no members.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Fenroza.com.Zebra7.Print.FreeDesign
{
	internal class DataStruct
	{
		public DataStruct()
		{
		}
	}

	public class  zDataRow
	{
		/// <summary>
		/// The layout XML keeps these by name.
		/// </summary>
		public enum zPrintDataType : int
		{
			Data,
			Label,
			Line,
			Image,
			ExtImageFile,
			Rectangle
		}
		int FDataRowNo;
		zPrintDataType FDataType;
		int FTable_no;
		int FField_no;
		/// <summary>
		/// Checked by substring for flags such as align_right, keta and tsuuka, or compared whole
		/// against the date patterns when printing.
		/// </summary>
		string FFormat = "";
		/// <summary>
		/// Position and size relative to the origin of the area named by Draw_area; printing uses
		/// it for every element type except Line.
		/// </summary>
		RectangleF FDataRect;
		Font FDataFont;
		Color FDataColor;
		int FLineWidth;
		/// <summary>
		/// Holds a DashStyle member name, which printing turns into a dash style with Enum.Parse.
		/// </summary>
		string FLineType = "";
		/// <summary>
		/// Label text for Label elements and a bitmap file path for ExtImageFile elements.
		/// </summary>
		string FDataString = "";

		/// <summary>
		/// Line end points, relative to the area origin like FDataRect.
		/// </summary>
		PointF FDataPoint1;
		PointF FDataPoint2;

		bool FSelected;
		string FRireki = "";
		/// <summary>
		/// Compared with "header", "data" or "footer" when printing; a row with any other value is
		/// never drawn.
		/// </summary>
		string FDraw_area = "";

		int FOrderBy;
		bool FResizable;

		public zDataRow()
		{

		}
		#region プロパティ
		public int DataRowNo
		{
			get{return FDataRowNo;}
			set{FDataRowNo = value;}
		}
		public zDataRow.zPrintDataType DataType
		{
			get{return FDataType;}
			set{FDataType = value;}
		}
		public int Table_no
		{
			get{return FTable_no;}
			set{FTable_no=value;}
		}
		public int Field_no
		{
			get{return FField_no;}
			set{FField_no=value;}
		}
		public string Format
		{
			get{return FFormat;}
			set{FFormat=value;}
		}
		public string DataString
		{
			get{return FDataString;}
			set{FDataString=value;}
		}
		public RectangleF DataRect
		{
			get{return FDataRect;}
			set{FDataRect=value;}
		}
		[System.Xml.Serialization.XmlIgnore]
		public Font DataFont
		{
			get{return FDataFont;}
			set{FDataFont=value;}
		}
		[System.Xml.Serialization.XmlIgnore]
		public Color DataColor
		{
			get{return FDataColor;}
			set{FDataColor=value;}
		}
		/// <summary>
		/// DataFont and DataColor as text for the XML file, which cannot hold a Font or a Color.
		/// </summary>
		[System.Xml.Serialization.XmlElement("DataFont")]
		public string DataFontText
		{
			// FontConverter with the invariant culture turns the font into text and back; a null
			// font stays null both ways, so a row without a font round-trips.
			get{return FDataFont == null ? null : new FontConverter().ConvertToInvariantString(FDataFont);}
			set{FDataFont = value == null ? null : (Font)new FontConverter().ConvertFromInvariantString(value);}
		}
		[System.Xml.Serialization.XmlElement("DataColor")]
		public string DataColorText
		{
			// ToHtml writes a known colour by name and any other as #RRGGBB, so the alpha channel
			// is not carried through the XML.
			get{return ColorTranslator.ToHtml(FDataColor);}
			set{FDataColor = ColorTranslator.FromHtml(value);}
		}
		public int LineWidth
		{
			get{return FLineWidth;}
			set{FLineWidth=value;}
		}
		public string LineType
		{
			get { return FLineType; }
			set { FLineType = value; }
		}

		public PointF DataPoint1
		{
			get{return FDataPoint1;}
			set{FDataPoint1=value;}
		}
		public PointF DataPoint2
		{
			get{return FDataPoint2;}
			set{FDataPoint2=value;}
		}

		public bool Selected
		{
			get { return FSelected; }
			set { FSelected = value; }
		}
		public string Rireki
		{
			get{return FRireki;}
			set{FRireki=value;}
		}
		public string Draw_area
		{
			get{return FDraw_area;}
			set{FDraw_area=value;}
		}

		public int OrderBy
		{
			get{return FOrderBy;}
			set{FOrderBy=value;}
		}

		/// <summary>
		/// When true, printed Data text gets its font size recomputed to fit the rectangle width.
		/// </summary>
		public bool  Resizable
		{
			get{return FResizable;}
			set{FResizable=value;}
		}
	#endregion

	}

	public class zImageInfo
	{
		int FTable_no;
		int FField_no;
		string FName_j="";
		Size FImageSize;

		public zImageInfo()
		{
		}
		#region プロパティ
		public int Table_no
		{
			get{return FTable_no;}
			set{FTable_no=value;}
		}
		public int Field_no
		{
			get{return FField_no;}
			set{FField_no=value;}
		}
		public string Name_j
		{
			get{return FName_j;}
			set{FName_j=value;}
		}
		public Size ImageSize
		{
			get{return FImageSize;}
			set{FImageSize = value;}
		}
		#endregion
	}
}
