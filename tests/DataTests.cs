/*
 * Tests the data layer. LoadSaveFunc reads a page saved by the grid into EditData, and CD3Data's
 * tables, columns and rows go through a save-and-load round trip, moves, erasures and resizes.
 * Each move or erase is paired with a LinkRepair call whose last argument is 2 after a move down,
 * 1 after a move up and 0 before an erase. The assertions check that link cells still point at the
 * same rows.
 */
using System.IO;
using System.Linq;
using Xunit;
using static CEdit.CD3Data;

namespace CEdit.Tests
{
	public class DataTests
	{
		[Fact]
		public void LoadSaveFuncReadsTypedCellsOfSavedFile()
		{
			DataGridView_Original grid;
			Program.CreateWindow( out grid );
			grid.AddRow();
			grid.AddRow();
			grid.AddColumn();
			// GridView is indexed column first, so [1,3] is field 1 of row 3, which EditData
			// reports as [3,1].
			grid.GridView[1, 3].Value = "アルファ";
			grid.GridView[1, 4].Value = "7";
			grid.GridView[2, 4].Value = "2.5";
			string path = Path.GetTempFileName();
			grid.Save( path );

			EditData[] edit = new EditData[1];
			LoadSaveFunc.Load( path, edit );
			File.Delete( path );
			// Six rows are three heading rows, two added records and the trailing empty row; three
			// columns are the row numbers plus two fields.
			Assert.Equal( new[] { 6, 3 }, new[] { edit[0].Data.GetLength( 0 ), edit[0].Data.GetLength( 1 ) } );
			Assert.Equal( (int)ESettingSqurType.Boot, edit[0].DataType[0, 1] );
			Assert.Equal( -1, edit[0].Data[2, 1] );
			Assert.Equal( (int)ESettingSqurType.Boot, edit[0].DataType[5, 1] );
			Assert.Equal( "アルファ", edit[0].GetStringData( 3, 1 ) );
			Assert.Equal( 7, edit[0].GetIntData( 4, 1 ) );
			// Column 0 holds the row number, so row 4 reads as 4; text that is not an integer,
			// such as 2.5, stays a string.
			Assert.Equal( 4, edit[0].GetIntData( 4, 0 ) );
			Assert.Equal( "2.5", edit[0].GetStringData( 4, 2 ) );
		}

		/// <summary>
		/// Table 0 "商品" has a name column and an OUT column linking to table 1 "分類", whose
		/// rows hold its name and an IN column of its own row numbers.
		/// </summary>
		static CD3Data TwoTables()
		{
			CD3Data data = new CD3Data();
			data.AddMainData( "商品" );
			data.AddMainData( "分類" );
			AddColumn( data, 0, DATAFORMAT.MAINTEXTBOX, "名前", -1, "$未定$" );
			// An out link to table 1; the $ in its name and the @ and line break in the cells
			// below check that saving keeps those characters.
			AddColumn( data, 0, DATAFORMAT.DATALINKTEXTBOX_OUT, "分類$1", 1, "-1" );
			AddColumn( data, 1, DATAFORMAT.MAINTEXTBOX, "名前", -1, "" );
			AddColumn( data, 1, DATAFORMAT.DATALINKTEXTBOX_IN, "親", -1, "-1" );
			AddRow( data, 0, "a", "りんご@青森", "0" );
			AddRow( data, 0, "b", "一行目\r\n二行目", "2" );
			AddRow( data, 1, "x", "果物", "1" );
			AddRow( data, 1, "y", "野菜", "2" );
			AddRow( data, 1, "z", "その他", "0" );
			return data;
		}

		static void AddColumn( CD3Data data, int table, DATAFORMAT format, string name, int link, string init )
		{
			SubData column = new SubData( name );
			column.Format = format;
			column.LinkNum = link;
			column.InitParam = init;
			data.Main_Data[table].FormatDataSet.Add( column );
			// SizeUp appends the column's InitParam to every existing row, as the 5s in
			// SubDataSizeUpAndDownAndClear show.
			data.SubDataSizeUp( table );
		}

		static void AddRow( CD3Data data, int table, string name, params string[] cells )
		{
			MainDataSet row = new MainDataSet( name );
			// Cells go in column order and bypass AddData, so a row must list one value per
			// column.
			foreach( string cell in cells ) row.Data.Add( cell );
			data.Main_Data[table].MDataSet.Add( row );
		}

		static string[] Cells( CD3Data data, int table, int column )
		{
			return data.Main_Data[table].MDataSet.Select( r => (string)r.Data[column] ).ToArray();
		}

		[Fact]
		public void SaveThenLoadKeepsTablesColumnsAndRows()
		{
			CD3Data data = TwoTables();
			string path = Path.GetTempFileName();
			data.Save( path );
			CD3Data loaded = new CD3Data();
			// This extra table checks that Load replaces the tables rather than appending to them.
			loaded.AddMainData( "消える" );
			loaded.Load( path );
			File.Delete( path );

			Assert.Equal( new[] { "商品", "分類" }, loaded.Main_Data.Select( m => m.Name ) );
			SubData link = loaded.Main_Data[0].FormatDataSet[1];
			Assert.Equal( new object[] { DATAFORMAT.DATALINKTEXTBOX_OUT, "分類$1", 1, "-1" }, new object[] { link.Format, link.Name, link.LinkNum, link.InitParam } );
			Assert.Equal( "$未定$", loaded.Main_Data[0].FormatDataSet[0].InitParam );
			Assert.Equal( DATAFORMAT.DATALINKTEXTBOX_IN, loaded.Main_Data[1].FormatDataSet[1].Format );
			Assert.Equal( new[] { "りんご@青森", "一行目\r\n二行目" }, Cells( loaded, 0, 0 ) );
			Assert.Equal( 2, loaded.GetIntData( 0, 1, 1 ) );
			Assert.Equal( "y", loaded.GetSubDataName( 1, 1 ) );
			Assert.Equal( new[] { "1", "2", "0" }, Cells( loaded, 1, 1 ) );
		}

		[Fact]
		public void MovesRepairLinks()
		{
			CD3Data data = TwoTables();
			data.MoveDownSubData( 1, 0 );
			// MoveDown put 果物 at row 1, so table 0's links 0,2 become 1,2, and the In column, now
			// 2,1,0 in the new row order, has its 0 and 1 swapped to give 2,0,1.
			data.LinkRepair_SubDataMoveOrErase_Out( 1, 0, 2 );
			data.LinkRepair_SubDataMoveOrErase_In( 1, 0, 2 );
			Assert.Equal( new[] { "野菜", "果物", "その他" }, Cells( data, 1, 0 ) );
			Assert.Equal( new[] { "1", "2" }, Cells( data, 0, 1 ) );
			Assert.Equal( new[] { "2", "0", "1" }, Cells( data, 1, 1 ) );

			data.MoveUpSubData( 1, 2 );
			data.LinkRepair_SubDataMoveOrErase_Out( 1, 2, 1 );
			Assert.Equal( new[] { "野菜", "その他", "果物" }, Cells( data, 1, 0 ) );
			Assert.Equal( new[] { "2", "1" }, Cells( data, 0, 1 ) );

			data.DataFormatMoveDown( 1, 0 );
			Assert.Equal( "親", data.Main_Data[1].FormatDataSet[0].Name );
			Assert.Equal( new[] { "野菜", "その他", "果物" }, Cells( data, 1, 1 ) );
			data.DataFormatMoveUp( 1, 1 );
			Assert.Equal( new[] { "野菜", "その他", "果物" }, Cells( data, 1, 0 ) );

			data.MoveUpMainData( 1 );
			// 分類 moved up to table 0, so the link column of 商品, now table 1, changes its LinkNum
			// from 1 to 0.
			data.LinkRepair_MainDataMoveOrErase( 1, 1 );
			Assert.Equal( new[] { "分類", "商品" }, data.Main_Data.Select( m => m.Name ) );
			Assert.Equal( 0, data.Main_Data[1].FormatDataSet[1].LinkNum );
			data.MoveDownMainData( 0 );
			data.LinkRepair_MainDataMoveOrErase( 0, 2 );
			Assert.Equal( 1, data.Main_Data[0].FormatDataSet[1].LinkNum );
		}

		[Fact]
		public void EraseClearsLinksToErasedRowAndTableAndMovesLaterOnes()
		{
			CD3Data data = TwoTables();
			MainDataSet added = new MainDataSet( "w" );
			added.AddData( false );
			added.AddData( true );
			data.Main_Data[1].MDataSet.Add( added );
			Assert.Equal( -1, data.GetIntData( 1, 3, 1 ) );
			// The repairs run before RemoveSubData while 野菜 is still row 1: links to it become -1
			// and links past it drop by one, so 0,2 turns into 0,1.
			data.LinkRepair_SubDataMoveOrErase_Out( 1, 1, 0 );
			data.LinkRepair_SubDataMoveOrErase_In( 1, 1, 0 );
			data.RemoveSubData( 1, 1 );
			Assert.Equal( new[] { "0", "1" }, Cells( data, 0, 1 ) );
			Assert.Equal( new[] { "-1", "0", "-1" }, Cells( data, 1, 1 ) );

			data.AddMainData( "空" );
			data.MoveUpMainData( 2 );
			data.LinkRepair_MainDataMoveOrErase( 2, 1 );
			// Moving 空 up to 1 pushed 分類 to 2; erasing 空 brings that link back to 1, and erasing
			// 分類 next leaves it at -1.
			data.LinkRepair_MainDataMoveOrErase( 1, 0 );
			data.RemoveMainData( 1 );
			Assert.Equal( 1, data.Main_Data[0].FormatDataSet[1].LinkNum );
			data.LinkRepair_MainDataMoveOrErase( 1, 0 );
			data.RemoveMainData( 1 );
			Assert.Equal( -1, data.Main_Data[0].FormatDataSet[1].LinkNum );
		}

		[Fact]
		public void SubDataSizeUpAndDownAndClear()
		{
			CD3Data data = TwoTables();
			AddColumn( data, 1, DATAFORMAT.NUMBERSETTEXTBOX, "数", -1, "5" );
			Assert.Equal( new[] { "5", "5", "5" }, Cells( data, 1, 2 ) );
			// Removing column 0 from every row leaves the former In column first.
			data.SubDataSizeDown( 1, 0 );
			Assert.Equal( new[] { "1", "2", "0" }, Cells( data, 1, 0 ) );

			data.Clear();
			Assert.Equal( 0, data.GetMainDataNum() );
		}
	}
}
