/*
 * Tests the paged grid on hand-built pages. A page's Data is indexed [column, row]: column 0 holds
 * headings and row numbers, and rows 0-2 hold each field's title, link page and link column.
 * Records start at row 3, and an empty row comes last. A link cell holds a record row of the page
 * and field named in its column's heading rows, so inserting, moving or deleting records or fields
 * must renumber link cells on every page. Field copies the view into Data with UpdateData(true)
 * before reading.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace CEdit.Tests
{
	public class PagedGridTests
	{
		/// <summary>
		/// A page as the grid stores it: headings and row numbers in column 0, one field per
		/// array (title, link page, link column, values), and the placeholder row last.
		/// </summary>
		static string[,] Page( params string[][] fields )
		{
			// One row more than the fields hold, left null, for the trailing empty row.
			int rows = fields[0].Length + 1;
			string[,] page = new string[fields.Length + 1, rows];
			string[] heads = { "タイトル", "リンクページ", "リンク列" };
			for( int y = 0; y < rows - 1; y++ )
			{
				// Heading rows get their labels and later rows their own index, e.g. 3, 4, 5.
				page[0, y] = y < 3 ? heads[y] : y.ToString();
				for( int x = 0; x < fields.Length; x++ ) page[x + 1, y] = fields[x][y];
			}
			return page;
		}

		/// <summary>
		/// Page 0 "main" holds records alpha, beta, gamma (rows 3-5) in field 1 and 1, 2, 3 in
		/// field 2; page 1 "link" has field 1 linking to page 0 field 1 and field 2 to field 2.
		/// </summary>
		static DataGridView_Original TwoPages( string[] link1, string[] link2 )
		{
			DataGridView_Original grid;
			Program.CreateWindow( out grid );
			grid.Data[0].DataListName = "main";
			grid.Data[0].Data = Page( new[] { "name", "-1", "-1", "alpha", "beta", "gamma" },
				new[] { "num", "-1", "-1", "1", "2", "3" } );
			grid.Data.Add( new DataGridView_Original.GridDataList( "link", 2 ) );
			grid.Data[1].Data = Page( link1, link2 );
			grid.UpdateData( false );
			return grid;
		}

		static DataGridView_Original TwoPages()
		{
			// Field 1 links page 0 field 1 at rows 3, 4, 5 (alpha, beta, gamma); field 2 links
			// page 0 field 2 at rows 5, 4, 3.
			return TwoPages( new[] { "9", "0", "1", "3", "4", "5" }, new[] { "ref2", "0", "2", "5", "4", "3" } );
		}

		static string[] Field( DataGridView_Original grid, int page, int x )
		{
			grid.UpdateData( true );
			// Minus one leaves out the trailing empty row.
			string[] cells = new string[grid.Data[page].Data.GetLength( 1 ) - 1];
			for( int y = 0; y < cells.Length; y++ ) cells[y] = grid.Data[page].Data[x, y];
			return cells;
		}

		[Fact]
		public void EditsAreValidatedAndRowsAndColumnsAdd()
		{
			DataGridView_Original grid;
			Program.CreateWindow( out grid ).Show();
			grid.GridView[1, 0].Value = "title";
			string[] typed = { "x", "abc", "2.5" };
			for( int y = 0; y < 3; y++ )
			{
				grid.GridView.CurrentCell = grid.GridView[y == 0 ? 0 : 1, y];
				grid.GridView.BeginEdit( false );
				grid.GridView.EditingControl.Text = typed[y];
				grid.GridView.EndEdit();
			}
			// Heading cells reject edits, and the link page and link column accept only integers,
			// so abc and 2.5 leave -1.
			Assert.Equal( new object[] { "タイトル", "-1", "-1" }, new[] { grid.GridView[0, 0].Value, grid.GridView[1, 1].Value, grid.GridView[1, 2].Value } );

			grid.AddRow();
			Assert.Equal( new[] { "タイトル", "リンクページ", "リンク列", "3" }, Field( grid, 0, 0 ) );
			Assert.Equal( new[] { "title", "-1", "-1", null }, Field( grid, 0, 1 ) );

			grid.AddColumn();
			Assert.Equal( 3, grid.Data[0].Data.GetLength( 0 ) );
			// A new field starts with no title and -1 in both link cells.
			Assert.Equal( new[] { null, "-1", "-1", null }, Field( grid, 0, 2 ) );
		}

		[Fact]
		public void InsertRecordMovesLinksFromEveryPage()
		{
			DataGridView_Original grid = TwoPages();
			// Field 2 of page 0 now links to its own field 1, and row 5 points at beta in row 4.
			grid.GridView[2, 1].Value = "0";
			grid.GridView[2, 2].Value = "1";
			grid.GridView[2, 5].Value = "4";
			grid.GridView.CurrentCell = grid.GridView[2, 4];
			grid.InsertEmptyColumn();

			Assert.Equal( new[] { "name", "-1", "-1", "alpha", "", "beta", "gamma" }, Field( grid, 0, 1 ) );
			Assert.Equal( new[] { "タイトル", "リンクページ", "リンク列", "3", "4", "5", "6" }, Field( grid, 0, 0 ) );
			// Links at or after the inserted row 4 move down one, so 3,4,5 become 3,5,6, and in
			// page 0 the moved link in row 6 becomes 5.
			Assert.Equal( new[] { "9", "0", "1", "3", "5", "6" }, Field( grid, 1, 1 ) );
			Assert.Equal( new[] { "num", "0", "1", "1", "", "2", "5" }, Field( grid, 0, 2 ) );
		}

		[Fact]
		public void InsertFieldAtCursorColumn()
		{
			DataGridView_Original grid = TwoPages();
			grid.GridView.CurrentCell = grid.GridView[1, 4];
			grid.InsertEmptyRow();

			// The new field gets an empty title, -1 link cells and empty values; the old fields
			// shift right.
			Assert.Equal( new[] { "", "-1", "-1", "", "", "" }, Field( grid, 0, 1 ) );
			Assert.Equal( new[] { "name", "-1", "-1", "alpha", "beta", "gamma" }, Field( grid, 0, 2 ) );
			Assert.Equal( new[] { "num", "-1", "-1", "1", "2", "3" }, Field( grid, 0, 3 ) );
		}

		[Fact]
		public void MoveRecordMovesLinksAndLastRecordStays()
		{
			DataGridView_Original grid = TwoPages();
			grid.GridView.CurrentCell = grid.GridView[2, 4];
			grid.ColumnMove( false );
			Assert.Equal( new[] { "name", "-1", "-1", "alpha", "gamma", "beta" }, Field( grid, 0, 1 ) );
			Assert.Equal( new[] { "3", "4", "5" }, Field( grid, 0, 0 ).Skip( 3 ) );
			// Beta and gamma trade rows, so links 4 and 5 swap in both fields of page 1, while the
			// row numbers in column 0 stay.
			Assert.Equal( new[] { "9", "0", "1", "3", "5", "4" }, Field( grid, 1, 1 ) );
			Assert.Equal( new[] { "ref2", "0", "2", "4", "5", "3" }, Field( grid, 1, 2 ) );

			// The cursor follows the moved record; moving down again from the last record changes
			// nothing.
			Assert.Equal( 5, grid.GridView.CurrentCell.RowIndex );
			grid.ColumnMove( false );
			Assert.Equal( new[] { "name", "-1", "-1", "alpha", "gamma", "beta" }, Field( grid, 0, 1 ) );

			grid.ColumnMove( true );
			grid.ColumnMove( true );
			// Two moves up carry beta from row 5 to row 3.
			Assert.Equal( new[] { "name", "-1", "-1", "beta", "alpha", "gamma" }, Field( grid, 0, 1 ) );
			Assert.Equal( new[] { "9", "0", "1", "4", "3", "5" }, Field( grid, 1, 1 ) );
		}

		[Fact]
		public void MoveFieldMovesEveryLink()
		{
			DataGridView_Original grid = TwoPages();
			grid.GridView.CurrentCell = grid.GridView[1, 3];
			grid.RowMove( true );
			Assert.Equal( new[] { "num", "-1", "-1", "1", "2", "3" }, Field( grid, 0, 1 ) );
			// Row 2 holds link columns: page 1's links to fields 1 and 2 swap as those fields
			// trade places.
			Assert.Equal( "2", grid.Data[1].Data[1, 2] );
			Assert.Equal( "1", grid.Data[1].Data[2, 2] );
		}

		[Fact]
		public void DeleteRecordMovesLinks()
		{
			DataGridView_Original grid = TwoPages();
			grid.DeleteRow( 4 );
			Assert.Equal( new[] { "タイトル", "リンクページ", "リンク列", "3", "4" }, Field( grid, 0, 0 ) );
			Assert.Equal( new[] { "name", "-1", "-1", "alpha", "gamma" }, Field( grid, 0, 1 ) );
			// The link to the deleted row becomes -1, and later links drop by one.
			Assert.Equal( new[] { "9", "0", "1", "3", "-1", "4" }, Field( grid, 1, 1 ) );

			grid.DeleteRow( 2 );
			grid.DeleteRow( 5 );
			// Deleting a heading row or the trailing empty row is ignored, so the page keeps six
			// rows.
			Assert.Equal( 6, grid.Data[0].Data.GetLength( 1 ) );
		}

		[Fact]
		public void SetMainumSetsCursorRow()
		{
			DataGridView_Original grid = TwoPages();
			grid.GridView.CurrentCell = grid.GridView[1, 4];
			grid.SetMainum();
			// Every field of the cursor row becomes -1.
			Assert.Equal( new[] { "name", "-1", "-1", "alpha", "-1", "gamma" }, Field( grid, 0, 1 ) );
			Assert.Equal( new[] { "num", "-1", "-1", "1", "-1", "3" }, Field( grid, 0, 2 ) );

			grid.GridView.CurrentCell = grid.GridView[1, 6];
			grid.SetMainum();
			// On the trailing empty row it also adds a record, so Field returns seven cells.
			Assert.Equal( new[] { "name", "-1", "-1", "alpha", "-1", "gamma", "-1" }, Field( grid, 0, 1 ) );
		}

		[Fact]
		public void PagesAddChangeAndRename()
		{
			DataGridView_Original grid = TwoPages();
			grid.GridView[1, 3].Value = "typed";
			grid.AddNewPage( "NoName" );
			Assert.Equal( 2, grid.CurrentPageNum );
			Assert.Equal( 2, grid.PageListBox.SelectedIndex );
			Assert.Equal( "NoName", grid.PageNameTextBox.Text );
			// The new page becomes current, and its view has the heading column and one field.
			Assert.Equal( 2, grid.GridView.ColumnCount );

			grid.ChangePage( 0 );
			grid.UpdateData( false );
			Assert.Equal( 3, grid.GridView.ColumnCount );
			// Text typed on page 0 before the page change was kept.
			Assert.Equal( "typed", grid.GridView[1, 3].Value );
			Assert.Equal( "main", grid.PageNameTextBox.Text );

			grid.ChangeName( grid.CurrentPageNum, "renamed" );
			grid.UpdateData( true );
			Assert.Equal( new object[] { "renamed", "link", "NoName" }, grid.PageListBox.Items.Cast<object>() );
		}

		[Fact]
		public void ValueViewShowsTargetsAndStoresNothing()
		{
			DataGridView_Original grid = TwoPages( new[] { "t", "0", "1", "3", "9", "-2" }, new[] { "u", "0", "2", "2.5", "4", "5" } );
			grid.GridView[2, 4].Value = "";
			grid.ChangePage( 1 );
			grid.GridView[1, 3].Value = "4";

			// Entering value view returns false. Each link shows the cell it points to: Error! for
			// row 9 past the records, 無効値 for -2, 数値なし for an empty target, and 2.5 unchanged.
			Assert.False( grid.ChangeDisplayMode() );
			Assert.Equal( new object[] { "t", "0", "1", "beta", "Error!", "無効値" }, Column( grid, 1 ) );
			Assert.Equal( new object[] { "u", "0", "2", "2.5", "数値なし", "3" }, Column( grid, 2 ) );

			grid.ChangePage( 0 );
			grid.GridView.CurrentCell = grid.GridView[1, 4];
			grid.InsertEmptyColumn();
			grid.ChangePage( 1 );
			// Switching back returns true and shows the stored links; the save below holds no
			// displayed targets.
			Assert.True( grid.ChangeDisplayMode() );
			Assert.Equal( new object[] { "t", "0", "1", "4", "9", "-2" }, Column( grid, 1 ) );
			string path = Path.GetTempFileName();
			grid.Save( path );
			DataGridView_Original loaded;
			Program.CreateWindow( out loaded );
			loaded.Load( path );
			Assert.Equal( new[] { "t", "0", "1", "4", "9", "-2" }, Field( loaded, 1, 1 ) );
			Assert.Equal( new[] { "u", "0", "2", "2.5", "4", "5" }, Field( loaded, 1, 2 ) );
			File.Delete( path );
		}

		[Fact]
		public void SaveThenLoadKeepsPagesAndLineBreaks()
		{
			DataGridView_Original grid = TwoPages();
			grid.GridView[1, 4].Value = "一行目\r\n二行目";
			string path = Path.GetTempFileName();
			grid.Save( path );

			DataGridView_Original loaded;
			Program.CreateWindow( out loaded );
			loaded.Load( path );
			Assert.Equal( new object[] { "main", "link" }, loaded.PageListBox.Items.Cast<object>() );
			for( int page = 0; page < 2; page++ )
				for( int x = 0; x < 3; x++ )
					Assert.Equal( Field( grid, page, x ), Field( loaded, page, x ) );
			Assert.Equal( "一行目\r\n二行目", loaded.Data[0].Data[1, 4] );

			File.WriteAllBytes( path, File.ReadAllBytes( path ).Take( 40 ).ToArray() );
			// A file cut to 40 bytes makes Load throw and leaves the loaded pages as they were.
			Assert.ThrowsAny<System.Exception>( () => loaded.Load( path ) );
			Assert.Equal( "一行目\r\n二行目", loaded.Data[0].Data[1, 4] );
			Assert.Equal( "link", loaded.Data[1].DataListName );
			// Opening with FileShare.None succeeds only if Load left no handle open on the file.
			using( File.Open( path, FileMode.Open, FileAccess.ReadWrite, FileShare.None ) ) { }
			File.Delete( path );
		}

		static object[] Column( DataGridView_Original grid, int x )
		{
			// Minus one leaves out the view's last row.
			object[] cells = new object[grid.GridView.RowCount - 1];
			for( int y = 0; y < cells.Length; y++ ) cells[y] = grid.GridView[x, y].Value;
			return cells;
		}
	}
}
