/*
 * Wraps Excel interop COM objects in a tree of disposable wrappers rooted at Application, which
 * starts a new Excel instance. Each wrapper's constructor registers it as a child of the wrapper
 * that produced it, and counts it in a shared static counter when it holds a real COM object.
 * Navigation members such as Workbooks, Sheets, Cells or Font build a new child wrapper on every
 * access, so a parent's child list grows with each call until the parent is disposed. Dispose
 * walks this tree depth first, releases each COM object with Marshal.ReleaseComObject, lowers the
 * counter and forces a garbage collection. Some members, such as TextFrame, Fill and Line, return
 * raw interop objects, which are outside the tree and the counter.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SollaVex {

  /// <summary>
  /// Base COMオブジェクト操作基本クラス
  ///
  /// COMオブジェクトに対するすべての操作はこのクラスをオーバーライドして行う
  ///
  /// </summary>
  public abstract class Base : IDisposable {

    //=======================================================================//
    // クラス静的
    //=======================================================================//
    private static int _com_object_counter = 0;

    /// <summary>
    /// COMオブジェクトのカウンタ
    ///
    /// COMオブジェクトのインスタンス数　＝　エクセルプロセス数　くらい
    /// </summary>
    public static int ComObjectCounter { get {
        // Rises in each constructor that receives a COM object and falls only in Dispose, so
        // wrappers that are never disposed stay counted.
        return _com_object_counter;
      } }

    /// <summary>
    /// エクセルのプロセスを返す
    /// </summary>
    public static Process[] GetExcelProcess( ref string msg_ ) {
      // The returned array is independent of the wrapper tree, and Excel instances started
      // elsewhere are included too.
      Process[]	prcarr	= Process.GetProcessesByName( "Excel" );
      // The message is rebuilt from empty on every call. Two processes give two lines, each ending
      // in CRLF, in the form "Id:123 Title:Book1 \r\n".
      msg_ = "";
      foreach( Process prc in prcarr ) {
        msg_ += string.Format( "Id:{0} Title:{1} \r\n", prc.Id, prc.MainWindowTitle );
      }

      return prcarr;
    }

    //=======================================================================//
    // クラスメンバ
    //=======================================================================//

    Base	_parent	= null;
    /// <summary>
    /// Holds the wrappers created with this object as parent, in creation order. Dispose releases
    /// them before this object's own COM object and then sets the list to null.
    /// </summary>
    ArrayList	_childs	= null;

    /// <summary>
    /// Holds the interop object that derived classes cast through their private accessor
    /// properties. It becomes null after Dispose, so any member used after disposal fails on the
    /// cast result.
    /// </summary>
    protected object	_comobj	= null;

    ///
    /// コンストラクタ
    /// このクラスは単独で使用するのではなく継承して使用する
    /// 親は必ずこのクラス（からの継承クラス）でなければならない
    ///
    public Base( Base parent_, object comobj_ ) {
      // The parent must not have been disposed yet, because Dispose sets its child list to null
      // and AddChild would then fail.
      _parent	= parent_;
      if( parent_ != null ) {
        parent_.AddChild( this );
      }

      // AddChild above touches only the parent's list, so creating this object's own list
      // afterwards is fine.
      _childs	= new ArrayList();
      _comobj	= comobj_;
      // Only real COM objects are counted, which matches the check in Dispose that decides whether
      // to decrement.
      if( _comobj != null && Marshal.IsComObject( _comobj ) )_com_object_counter++;
    }

    /// <summary>
    /// COMオブジェクトのプロパティ
    ///
    /// COMオブジェクトを直接操作する場合に利用
    /// あまり利用することはないと思われる
    /// </summary>
    public object ComObject {
      get { return _comobj; }
    }

    /// <summary>
    /// 子を登録する
    /// </summary>
    protected void AddChild( Base obj_ ) {
      // No duplicate check is made, but each constructor adds its own new instance, so an entry
      // appears once per construction.
      _childs.Add( obj_ );
    }

    /// <summary>
    /// disposeによりCOMオブジェクトをリリースしています
    /// Interopによるファイル操作の場合
    ///
    /// COMオブジェクトは独自にカウントを管理しているため
    /// COMのReleaseは、（プロセスは終了していても）
    /// GCで独自に次のタイミングで行われます
    ///
    /// ・強制終了
    /// ・最後の参照が削除されたとき（ApplicationならWorkbookで使用を
    /// 　止めるまでDisposeされない）
    /// ・CLRの終了
    ///
    /// 明示的にGCを読んでも実行されない場合があるのが怖いですねぇ
    ///
    /// やはりReleaseComObjectを呼ばないと開放されない感じです
    /// </summary>
    public void Dispose() {
      // A second Dispose finds the list and the COM object already null, so it only runs the
      // collection at the end.
      if( _childs != null ) {
        // Children are released before this object. For Application, Workbooks, Workbook, Sheets
        // and Worksheet, the Worksheet is released first and the Application last.
        for( int i = 0; i < _childs.Count; i++ ) {
          Base	obj	= (Base )_childs[ i ];
          // A child disposed earlier by the caller is still in this list. Calling Dispose on it
          // again is harmless, because its fields are already null.
          obj.Dispose();
        }
        _childs	= null;
      }

      // The same test as in the constructor, so every increment there has exactly one matching
      // decrement here.
      if( _comobj != null && Marshal.IsComObject( _comobj ) ) {
        Marshal.ReleaseComObject( _comobj );
        _com_object_counter--;
      }
      _comobj	= null;
      _parent	= null;

      // Runs on every Dispose, including each recursive child call. Disposing the five-object
      // chain above therefore triggers five collections.
      GC.Collect();
    }
  };

  //=======================================================================//
  // オブジェクト
  //=======================================================================//

  /// <summary>
  /// オブジェクトクラス
  ///
  /// COMオブジェクト
  /// </summary>
  public class Object : Base {

    string	_type_name	= "";

    public Object( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
      // A null object is labelled "null" here, so the GetType fallback below is only reached for
      // non-null objects.
      if( comobj_ == null ) {
        _type_name = "null";

      }
      else if( Marshal.IsComObject( comobj_ ) ) {
        // A COM object that casts to the interop Range interface gets a fixed label. Other COM
        // objects fall through to the runtime type name.
        if( (comobj_ as Excel.Range) != null ) {
          _type_name = "Excel.Range";
        }
        else if( (comobj_ as Excel.Range) != null ) {
          _type_name = "Excel.Range";
        }
      }

      // Still empty here means the object was not null and not recognised as a Range, for example
      // a plain .NET object.
      if( _type_name == "" ) {
        Type	t	= comobj_.GetType();
        _type_name = t.FullName;
      }
    }

    public string TypeName { get { return _type_name; } }
  };

  //=======================================================================//
  // エクセルアプリケーション
  //=======================================================================//

  /// <summary>
  /// Excelアプリケーションクラス
  ///
  /// COMオブジェクトのExcel.Applicationクラスに対応
  ///
  /// COMオブジェクトはすべてこのクラスが親になるが
  /// これはシートがExcelのファイルと対で
  /// 扱う必要があるからわざと作りにくくしてある
  ///
  /// </summary>
  public class Application : Base {

    /// <summary>
    /// The root of every wrapper tree. It has no parent, and constructing it creates a new Excel
    /// application COM object, which the counter records.
    /// </summary>
    public Application() : base( null, new Excel.ApplicationClass() ) {
    }

    /// <summary>
    /// Casts the stored object on every use. After Dispose it yields null and member access fails.
    /// </summary>
    Excel.Application _application { get { return
          (Excel.Application )_comobj; } }

    //
    // プロパティ
    //

    /// <summary>
    /// Excelの表示/非表示
    ///
    /// trueで表示、falseで非表示
    /// </summary>
    public bool Visible {
      get { return _application.Visible; }
      // Excel started this way is hidden unless this is set to true.
      set { _application.Visible = value; }
    }

    /// <summary>
    /// エクセルの警告メッセージ
    ///
    /// 上書きはtrue 保存したいならfalse
    /// </summary>
    public bool DisplayAlerts {
      get { return _application.DisplayAlerts; }
      // When false, Excel skips its confirmation prompts, such as the overwrite question on save.
      set { _application.DisplayAlerts = value; }
    }

    /// <summary>
    /// ブック管理クラス
    ///
    /// Applicationで管理している複数のブック
    /// </summary>
    public Workbooks Workbooks {
      // Each access registers another Workbooks child under this Application, so callers should
      // keep the returned object rather than reading the property repeatedly.
      get { return new Workbooks( this , _application.Workbooks ); }
    }

    //
    // メソッド
    //

    /// <summary>
    /// EXCELの終了
    /// </summary>
    public void Quit() {
      // Only asks Excel to close. The COM reference is still held until Dispose releases it.
      _application.Quit();
    }

    /// <summary>
    /// マクロの実行
    /// </summary>
    public object Run( object Macro, object Arg1, object Arg2, object Arg3, object Arg4, object Arg5 ) {
      // Application.Run takes the macro name plus thirty optional arguments. This passes the first
      // five and fills the other twenty-five with Type.Missing.
      return _application.Run( Macro, Arg1, Arg2, Arg3, Arg4, Arg5,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing );
    }

    /// <summary>
    /// マクロの削除
    /// </summary>
    public void MacroRemove( string strModule ) {
      // Looks up the component by name in the active VBA project and removes it. Accessing VBE
      // requires Excel to allow programmatic access to the VBA project.
      _application.VBE.ActiveVBProject.VBComponents.Remove(
          _application.VBE.ActiveVBProject.VBComponents.Item( strModule ) );
    }

    public Excel.XlCutCopyMode CutCopyMode {
      get { return _application.CutCopyMode; }
      // Setting it to false is the usual way to clear Excel's copy marquee after Range.Copy.
      set { _application.CutCopyMode = value; }
    }
  };

  public class Workbooks : Base {
    public Workbooks( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }
    Excel.Workbooks _workbooks { get { return
          (Excel.Workbooks )_comobj; } }
    public Workbook Open( string filename_, bool updatelinks_ ) {
      // The workbook wrapper becomes a child of this Workbooks wrapper, so disposing the
      // Application releases it too.
      return new Workbook( this, _workbooks.Open( filename_, updatelinks_ ) );
    }
  };
  //=======================================================================//
  // ブック
  //=======================================================================//
  /// <summary>
  /// ブッククラス
  ///
  /// COMオブジェクトのWorkBookクラスに対応
  /// </summary>
  public class Workbook : Base {

    public Workbook( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }


    Excel.Workbook _workbook { get { return (Excel.Workbook )_comobj; } }

    /// <summary>
    /// シート管理クラス
    ///
    /// Workbookで管理しているシート達、を管理するクラス
    /// </summary>
    public Sheets Sheets {
      get {
        // Each access makes a new Sheets child of this workbook.
        return new Sheets( this, _workbook.Sheets );
      }
    }

    /// <summary>
    /// 名前を付けて保存
    /// </summary>
    public void SaveAs(
        [Optional]string Filename, [Optional]object FileFormat,
        [Optional]object Password, [Optional]object WriteResPassword,
        [Optional]object ReadOnlyRecommended, [Optional]object CreateBackup,
        [Optional]Excel.XlSaveAsAccessMode AccessMode, [Optional]object ConflictResolution,
        [Optional]object AddToMru, [Optional]object TextCodepage,
        [Optional]object TextVisualLayout
        ) {
      // An omitted AccessMode arrives as its default value 0, which is replaced with xlNoChange.
      // Any other value is passed through unchanged.
      _workbook.SaveAs( Filename, FileFormat, Password, WriteResPassword,
          ReadOnlyRecommended, CreateBackup,
          AccessMode == 0 ? Excel.XlSaveAsAccessMode.xlNoChange : AccessMode, ConflictResolution,
          AddToMru, TextCodepage, TextVisualLayout );
    }

    /// <summary>
    /// アクティブなシート
    /// </summary>
    public Worksheet ActiveSheet {
      get {
        // ActiveSheet is wrapped as a Worksheet even when it is a chart sheet, and the cast in
        // Worksheet members would then fail.
        return new Worksheet( this, _workbook.ActiveSheet );
      }
    }
    public string Name { get { return _workbook.Name; } }
  };

  /// <summary>
  /// シート管理クラス
  /// COMオブジェクトのSheet管理クラスに対応
  /// </summary>
  public class Sheets : Base {
    public Sheets( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Sheets _sheets { get { return
          (Excel.Sheets )_comobj; } }

    /// <summary>
    /// The count includes every sheet in the workbook, not only worksheets.
    /// </summary>
    public int Count { get { return _sheets.Count; } }

    /// <summary>
    /// シートを添え字で指定する
    /// </summary>
    public Worksheet this[ int idx_ ] {
      // Excel sheet indexes start at 1, so this[1] is the first sheet.
      get { return new Worksheet( this, _sheets[ idx_ ] ); }
    }

    /// <summary>
    /// シートを名前で指定する
    /// </summary>
    public Worksheet this[ string name_ ] {
      get {
        // Looks the sheet up by its tab name.
        return new Worksheet( this, _sheets[ name_ ] );
      }
    }
  }

  //=======================================================================//
  // ワークシート
  //=======================================================================//
  /// <summary>
  /// シートクラス
  ///
  /// COMオブジェクトの_Worksheetクラスに対応
  /// </summary>
  public class Worksheet : Base {

    public Worksheet( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Worksheet _worksheet { get { return
          (Excel.Worksheet )_comobj; } }

    public string Name {
      get { return _worksheet.Name; }
      set { _worksheet.Name = value; }
    }

    /// <summary>
    /// シート削除
    /// </summary>
    public void Delete() {
      // Whether Excel asks for confirmation depends on Application.DisplayAlerts.
      _worksheet.Delete();
    }

    /// <summary>
    /// シートコピー（指定した要素の後ろにコピー）
    /// </summary>
    public void CopyAfter( Worksheet aft_ ) {
      // Worksheet.Copy takes (Before, After). Here Before is left missing and the target's COM
      // object is passed as After.
      _worksheet.Copy( Type.Missing, aft_._comobj );
    }

    /// <summary>
    /// シートコピー（指定した要素の前にコピー）
    /// </summary>
    public void CopyBefore( Worksheet bef_ ) {
      // The mirror of CopyAfter: the target goes in the Before slot and After is missing.
      _worksheet.Copy( bef_._comobj, Type.Missing );
    }

    //
    // シートの取得
    //

    /// <summary>
    /// シート（セル）の取得
    /// </summary>
    public Range Cells { get { return new Range( this, _worksheet.Cells ); } }

    /// <summary>
    ///	範囲の取得
    /// </summary>
    public Range Range { get { return new Range( this, _worksheet.Cells ); } }

    /// <summary>
    /// 行の取得
    /// </summary>
    public Range Rows( int row_ ) {
      // Row index with a missing column selects the whole row.
      return new Range( this, _worksheet.Rows[ row_, Type.Missing ] );
    }

    /// <summary>
    /// 列の取得
    /// </summary>
    public Range Columns( int col_ ) {
      // Column index in the second slot with a missing first slot selects the whole column.
      return new Range( this, _worksheet.Columns[ Type.Missing, col_ ] );
    }

    /// <summary>
    /// 画像の取得
    /// </summary>
    public Pictures Pictures {
      // Pictures is a method on the interop worksheet. Passing Missing returns the whole
      // collection rather than a single picture.
      get { return new Pictures( this, _worksheet.Pictures( System.Reflection.Missing.Value ) ); }
    }

    /// <summary>
    /// シェイプ
    /// </summary>
    public Shapes Shapes {
      // Each access adds a new Shapes child to this worksheet.
      get { return new Shapes( this, _worksheet.Shapes ); }
    }
  };

  //=======================================================================//
  // 範囲
  //=======================================================================//
  /// <summary>
  /// 範囲クラス
  ///
  /// COMオブジェクトのRangeクラスに対応
  /// </summary>
  public class Range : Base {

    public Range( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    private Excel.Range _range { get { return
          (Excel.Range )_comobj; } }

    /// <summary>
    /// 行、列で指定してセルを取得
    /// </summary>
    public Range this[ int row_, int col_ ] {
      get {
        // The index is relative to this range and starts at 1. On sheet Cells, [2, 3] is cell C2.
        return new Range( this , _range.get_Item( row_, col_ ) );
      }
    }

    /// <summary>
    /// 範囲を指定してセルを取る
    /// </summary>
    public Range this[ Range cell1_, Range cell2_ ] {
      get {
        // Builds the rectangle spanning both cells. For example, A1 and C3 give A1:C3.
        return new Range( this, _range.get_Range( cell1_._comobj, cell2_._comobj ) );
      }
    }

    /// <summary>
    /// 範囲のリサイズ
    /// </summary>
    public Range Resize( int row_, int col_ ) {
      // Keeps the top-left cell and sets the size in rows and columns. Resize(2, 3) on B2 gives
      // B2:D3.
      return new Range( this, _range.get_Resize( row_, col_ ) );
    }

    //
    // メソッド
    //

    public void PasteSpecial( Excel.XlPasteType xlpastetype, Excel.XlPasteSpecialOperation xlpastespecialope, object skipblanks, object transpose ) {
		// Pastes whatever Excel currently has on its clipboard into this range. It is normally
		// preceded by a Copy with no destination.
		_range.PasteSpecial( xlpastetype, xlpastespecialope, skipblanks, transpose );
    }

    /// <summary>
    /// 範囲をコピー、貼り付ける
    /// </summary>
    public void Copy( object destination ) {
      // With a destination range's COM object, this copies straight there. With Type.Missing, it
      // copies to the clipboard for PasteSpecial.
      _range.Copy( destination );
    }

    /// <summary>
    /// 範囲を選択
    /// </summary>
    public void Select() {
      // Selection applies to the active sheet only, so the sheet may need activating first.
      _range.Select();
    }

    /// <summary>
    /// 表示形式を設定する
    /// </summary>
    /// <param name="strXlNumFormat"></param>
    public void NumberFormat( string strXlNumFormat ) {
      // Takes an Excel format code such as "0.00" or "@" for text.
      _range.NumberFormat = strXlNumFormat;
    }

    /// <summary>
    /// 選択範囲を削除
    /// </summary>
    /// <returns></returns>
    public bool Delete() {
      // Lets Excel choose the shift direction from the range's shape.
      return ( bool )_range.Delete(Type.Missing);
    }

    /// <summary>
    /// 選択範囲を削除(シフトの方向指定可)
    /// </summary>
    /// <param name="direction_"></param>
    /// <returns></returns>
    public bool Delete( Excel.XlDeleteShiftDirection direction_ ) {
      // Shifts the remaining cells up or left, as given by the direction.
      return ( bool )_range.Delete( direction_ );
    }

    //
    // プロパティ
    //
    /// <summary>
    /// 値の設定取得
    /// </summary>
    public object Value {
      // A single cell yields a scalar, and a multi-cell range yields a two-dimensional array.
      get { return _range.Value; }
      set { _range.Value = value; }
    }

    /// <summary>
    /// フォントクラス
    /// </summary>
    public Font Font {
      // Each access makes a new Font child of this range.
      get { return new Font( this, _range.Font ); }
    }

    /// <summary>
    /// セルの背景クラス
    /// </summary>
    public Interior Interior {
      // Each access makes a new Interior child of this range.
      get { return new Interior( this, _range.Interior ); }
    }

    /// <summary>
    /// 数式の設定取得
    /// </summary>
    public object Formula {
      get { return _range.Formula; }
      // Takes A1-style formula text such as "=SUM(A1:A3)".
      set { _range.Formula = value; }
    }

    /// <summary>
    /// ボーダー取得
    /// </summary>
    public Borders Borders {
      // Each access makes a new Borders child of this range.
      get { return new Borders( this, _range.Borders ); }
    }

    /// <summary>
    /// 行の高さ指定・取得
    /// </summary>
    public object RowHeight {
      get { return _range.RowHeight; }
      // Row height is in points.
      set { _range.RowHeight = value; }
    }

    /// <summary>
    /// 列の幅指定・取得
    /// </summary>
    public object ColumnWidth {
      get { return _range.ColumnWidth; }
      // Column width is measured in character widths of the standard font, not in points.
      set { _range.ColumnWidth = value; }
    }

    /// <summary>
    /// 横の位置
    /// </summary>
    public object Left { get { return _range.Left; } }

    /// <summary>
    /// 縦の位置
    /// </summary>
    public object Top { get { return _range.Top; } }

    /// <summary>
    /// 横幅
    /// </summary>
    public object Width { get { return _range.Width; } }

    /// <summary>
    /// 縦幅
    /// </summary>
    public object Height { get { return _range.Height; } }
  };

  public class Borders : Base {

    public Borders( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Borders _borders { get { return (Excel.Borders )_comobj; } }

    /// <summary>
    /// 線種プロパティ取得
    /// </summary>
    public Excel.XlLineStyle LineStyle {
      // Applies to all borders of the range at once.
      get { return (Excel.XlLineStyle)_borders.LineStyle; }
      set { _borders.LineStyle = value; }
    }

    /// <summary>
    /// ボーダーのインデックスを指定して取得
    /// </summary>
    public Border Item( Excel.XlBordersIndex xlBorderIndex ) {
      // Picks one edge, such as the bottom or a diagonal, as its own wrapper under this Borders.
      return new Border( this, _borders[ xlBorderIndex ] );
    }
  };

  public class Border : Base {

    public Border( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Border _border { get { return (Excel.Border )_comobj; } }

    /// <summary>
    /// 線種プロパティ取得
    /// </summary>
    public Excel.XlLineStyle LineStyle {
      // Affects only this edge, unlike Borders.LineStyle.
      get { return (Excel.XlLineStyle)_border.LineStyle; }
      set { _border.LineStyle = value; }
    }
  };

  public class Font : Base {
    public Font( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Font _font { get { return (Excel.Font )_comobj; } }

    public int ColorIndex {
      // ColorIndex is an index into the workbook palette, not an RGB value.
      get { return (int)_font.ColorIndex; }
      set { _font.ColorIndex = value;}
    }

    public bool Bold {
      get { return (bool )_font.Bold; }
      // The interop property returns an object, which is unboxed here to bool.
      set { _font.Bold = value; }
    }
  };

  /// <summary>
  /// Interiorクラス
  /// Interiorっていうセルの背景だそうな
  /// </summary>
  public class Interior : Base {
    public Interior( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Interior _interior { get { return (Excel.Interior )_comobj; } }

    public int ColorIndex {
      get { return (int )_interior.ColorIndex; }
      // Uses the same palette index scheme as Font.ColorIndex.
      set { _interior.ColorIndex = value;}
    }
    public Excel.XlPattern Pattern {
      // The fill pattern drawn over the interior colour.
      get { return (Excel.XlPattern )_interior.Pattern; }
      set { _interior.Pattern = value; }
    }
  };

  /// <summary>
  /// 図形クラス
  ///
  /// COMオブジェクトのShapesクラスに対応
  /// </summary>
  public class Shapes : Base {

    public Shapes( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Shapes _shapes { get { return (Excel.Shapes )_comobj; } }

    /// <summary>
    /// 画像の挿入
    /// </summary>
    public Shape AddPicture( string strImage, float fltLeft, float fltTop, float fltWidth, float fltHeight ) {
      // LinkToFile is false and SaveWithDocument is true, so the image is embedded in the workbook
      // rather than linked to the file. Position and size are in points.
      return new Shape( this, _shapes.AddPicture( strImage, Office.MsoTriState.msoFalse, Office.MsoTriState.msoTrue, fltLeft, fltTop, fltWidth, fltHeight ) );
    }

    /// <summary>
    /// テキストボックス挿入
    /// </summary>
    public Shape AddTextBox( Office.MsoTextOrientation msoType, float fltLeft, float fltTop, float fltWidth, float fltHeight ) {
      // The text itself is set afterwards through SetTextFrameData on the returned shape.
      return new Shape( this, _shapes.AddTextbox( msoType, fltLeft, fltTop, fltWidth, fltHeight ) );
    }
  };

  /// <summary>
  /// 図形クラス
  /// </summary>
  public class Shape : Base {
    public Shape( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Shape _shape { get { return (Excel.Shape )_comobj; } }

    // Prop

    public float Left {
      // All four position and size properties are in points.
      get { return _shape.Left; }
      set { _shape.Left = value; }
    }
    public float Top {
      get { return _shape.Top; }
      set { _shape.Top = value; }
    }
    public float Width {
      get { return _shape.Width; }
      set { _shape.Width = value; }
    }
    public float Height {
      get { return _shape.Height; }
      set { _shape.Height = value; }
    }

    // Method

    public void ScaleHeight( float Factor, Office.MsoTriState RelativeToOriginalSize ) {
      // A factor of 1.5 with msoTrue makes the height 1.5 times the original picture height. With
      // msoFalse, it scales from the current height instead. The last argument is left missing.
      _shape.ScaleHeight( Factor, RelativeToOriginalSize, Type.Missing );
    }
    public void ScaleWidth( float Factor, Office.MsoTriState RelativeToOriginalSize ) {
      _shape.ScaleWidth( Factor, RelativeToOriginalSize, Type.Missing );
    }

    /// <summary>
    /// テキストフレーム
    /// </summary>
    public Excel.TextFrame TextFrame {
      // Returns the raw interop object, which is neither wrapped nor counted, and so is not
      // released by Dispose.
      get { return _shape.TextFrame; }
    }

    /// <summary>
    /// テキストボックスの編集
    /// </summary>
    public void SetTextFrameData(
    string s,
    Excel.Font f,
    Excel.XlHAlign xlha,
    Excel.XlVAlign xlva,
    Office.MsoTextOrientation msotori,
    bool auto ) {

      // TextFrame を取得
      Excel.TextFrame textFrame = _shape.TextFrame;

      // 文字列を代入
      textFrame.Characters( Type.Missing, Type.Missing ).Text = s;
      // Characters with both arguments missing covers the whole text. The text is assigned first,
      // then each font attribute is copied one by one from f onto that whole span.
      textFrame.Characters( Type.Missing, Type.Missing ).Font.Name = f.Name;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.FontStyle = f.FontStyle;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.Size = f.Size;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.Strikethrough = f.Strikethrough;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.Superscript = f.Superscript;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.Subscript = f.Subscript;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.OutlineFont = f.OutlineFont;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.Shadow = f.Shadow;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.Underline = f.Underline;
      textFrame.Characters( Type.Missing, Type.Missing ).Font.ColorIndex = f.ColorIndex;
      // Alignment, orientation and auto-size apply to the whole frame rather than to the character
      // span.
      textFrame.HorizontalAlignment = xlha;
      textFrame.VerticalAlignment = xlva;
      textFrame.Orientation = msotori;
      // When true, Excel resizes the box to fit the text just assigned.
      textFrame.AutoSize = auto;
    }

    /// <summary>
    /// 図形の塗りつぶし情報
    /// </summary>
    public Excel.FillFormat Fill {
      // Returned unwrapped, like TextFrame.
      get { return _shape.Fill; }
    }

    /// <summary>
    /// 図形の塗りつぶし情報編集
    /// </summary>
    public void SetFillData(
    Office.MsoTriState visible ) {
      // 塗りつぶし情報の取得
      Excel.FillFormat fillData = _shape.Fill;
      // msoFalse makes the shape's background transparent.
      fillData.Visible = visible;
    }

    /// <summary>
    /// 線情報
    /// </summary>
    public Excel.LineFormat Line {
      // Returned unwrapped, like TextFrame.
      get { return _shape.Line; }
    }

    /// <summary>
    /// 線情報
    /// </summary>
    public void SetLineData(
    Office.MsoTriState visible ) {
      Excel.LineFormat lineData = _shape.Line;
      // msoFalse hides the shape's outline.
      lineData.Visible = visible;
    }

    /// <summary>
    /// 縦横比の固定
    /// </summary>
    public Office.MsoTriState LoclAspectRatio {
      get { return _shape.LockAspectRatio; }
      // With msoTrue, changing Width or Height also changes the other dimension in proportion.
      set { _shape.LockAspectRatio = value; }
    }
  };

  /// <summary>
  /// 画像クラス
  ///
  /// COMオブジェクトのPicturesクラスに対応
  /// </summary>
  public class Pictures : Base {
    public Pictures( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Pictures _pictures { get { return (Excel.Pictures )_comobj; } }

    /// <summary>
    /// 画像挿入
    /// </summary>
    public Picture Insert( string strImage, object objConv ) {
      // Inserts the image file at the active cell. The second argument is passed to Excel's Insert
      // as given.
      return new Picture( this, _pictures.Insert( strImage, objConv ) );
    }
  };

  public class Picture : Base {
    public Picture( Base parent_, object comobj_ ) : base( parent_, comobj_ ) {
    }

    Excel.Picture _picture { get { return (Excel.Picture )_comobj; } }

    // Prop
    //
    public double Left {
      // Values are in points, and the COM object values are converted to double on read.
      get { return (double)_picture.Left; }
      set { _picture.Left = value; }
    }
    public double Top {
      // Top offset in points from the sheet's upper edge.
      get { return (double)_picture.Top; }
      set { _picture.Top = value; }
    }
    public double Width {
      // Setting Width may also change Height if the picture keeps its aspect ratio.
      get { return (double)_picture.Width; }
      set { _picture.Width = value; }
    }
    public double Height {
      // Height in points, read and written the same way as Width.
      get { return (double)_picture.Height; }
      set { _picture.Height = value; }
    }
  };
}
