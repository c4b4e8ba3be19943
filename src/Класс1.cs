/*
 * Builds a Windows Forms editor for a round, seal-like image made of up to eight concentric
 * circles, ten text strings and an optional bitmap picture in the middle, all drawn into one
 * 200×200 bitmap shown in a PictureBox. Two drop-down lists choose which string and which circle
 * the other controls edit. Each control's change handler writes its value into массивСтр or
 * массивЭл at the selected index and then calls _ПриПрорисовке, which clears and redraws the whole
 * bitmap from those arrays. Choosing another entry works the other way: the record's values are
 * copied into the controls, and their own handlers write the same values back. The File menu saves
 * and restores the arrays, the picture path, the picture colour and the picture rectangle as an
 * XML .stamp file.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using System.IO;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace Печать6
{
public class Класс1 : Form
{
	/// <summary>
	/// Picture drawn in the centre; stays null until a file is chosen or loaded, and _ПриПрорисовке
	/// skips the picture while it is null.
	/// </summary>
	Image герб;
	/// <summary>
	/// Full path of the chosen picture; it is saved into the .stamp file, relative to the startup
	/// folder when it lies under it.
	/// </summary>
	string гербПуть;
	/// <summary>
	/// Colour that black pixels of the picture are remapped to; it is saved and restored with the
	/// .stamp file.
	/// </summary>
	Color гербЦвет;
	static ResourceManager resourceMan;
	static System.Globalization.CultureInfo resourceCulture;

	TextBox Эт = new TextBox();
	RadioButton рК1 = new RadioButton();
	RadioButton рК2 = new RadioButton();
	RadioButton рК3 = new RadioButton();
	Label Над1 = new Label();
	Label Над2 = new Label();
	Label Над3 = new Label();
	Label Над4 = new Label();
	Label Над5 = new Label();
	Label Над6 = new Label();
	Label Над7 = new Label();
	Label Над8 = new Label();
	ComboBox Вс1 = new ComboBox();
	ComboBox Вс2 = new ComboBox();
	TrackBar Ползун = new TrackBar();
	TrackBar Ползун1 = new TrackBar();
	Button кн1 = new Button();
	Button кн2 = new Button();
	Button кн3 = new Button();
	Button кн4 = new Button();
	Button кн5 = new Button();
	NumericUpDown Цс1 = new NumericUpDown();
	NumericUpDown Цс2 = new NumericUpDown();
	NumericUpDown Цс3 = new NumericUpDown();
	/// <summary>
	/// Destination rectangle for the picture: a 64-pixel square at 68,68, centred in the 200-pixel
	/// bitmap because 68 + 64 + 68 = 200.
	/// </summary>
	Rectangle копКарт = new Rectangle(68, 68, 64, 64);
	/// <summary>
	/// Colour remap used every time the picture is drawn; кн2, кн5 and loading replace its table as
	/// a whole.
	/// </summary>
	ImageAttributes аи1 = new ImageAttributes();
	PictureBox Эр1 = new PictureBox();
	/// <summary>
	/// The only drawing surface; its 200×200 size matches Эр1, and the constant 200 in the circle
	/// and picture-rectangle formulas relies on it.
	/// </summary>
	Bitmap _битобр = new Bitmap(200, 200);
	/// <summary>
	/// Eight entries, one per item of Вс2, so Вс2.SelectedIndex indexes this array directly.
	/// </summary>
	Эллипс1[] массивЭл = new Эллипс1[8];
	/// <summary>
	/// Ten entries, one per item of Вс1, so Вс1.SelectedIndex indexes this array directly.
	/// </summary>
	Строчка1[] массивСтр = new Строчка1[10];

	/// <summary>
	/// Static, so every instance shares them; Цс3_ИзмененоЗначение recomputes both and rebuilds
	/// копКарт from them.
	/// </summary>
	static int РазКарт = 64;
	static int РазКарт1 = 68;

	/// <summary>
	/// Sets the client size and reads the form icon from the component resources under
	/// "$this.Icon".
	/// </summary>
	void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Класс1));
		this.SuspendLayout();
		this.ClientSize = new System.Drawing.Size(284, 262);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "Класс1";
		this.ResumeLayout(false);
	}
	/// <summary>
	/// Windows Forms dialogs such as the font, colour and file dialogs require the single-threaded
	/// apartment.
	/// </summary>
	[STAThread]
	public static void Main()
	{
		Application.EnableVisualStyles();
		Application.Run(new Класс1());
	}
	/// <summary>
	/// Creates the menu, places every control with fixed coordinates and fills both arrays with
	/// starting values; the arrays stay null-free afterwards because all 8 circles and 10 strings
	/// are created here.
	/// </summary>
	public Класс1()
	{
		Icon = iconRES;
		Text = "Программа создания печатей";
		Width = 601;
		Height = 451;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		Load += new System.EventHandler(_ПриЗагрузке);
		MainMenu главноеМеню = new MainMenu();
		MenuItem файлМ = new MenuItem("Файл");
		главноеМеню.MenuItems.Add(файлМ);
		MenuItem открытьМ = new MenuItem("Открыть...");
		файлМ.MenuItems.Add(открытьМ);
		открытьМ.Click += new System.EventHandler(загрузд_Клик);
		MenuItem сохранитьМ = new MenuItem("Сохранить...");
		файлМ.MenuItems.Add(сохранитьМ);
		сохранитьМ.Click  += new System.EventHandler(сохрд_Клик);
		MenuItem сохранитьКакРисунокМ = new MenuItem("Сохранить как рисунок...");
		// Both this item and "Печать..." only show a warning message box and do nothing else.
		сохранитьКакРисунокМ.Click  += delegate{
			MessageBox.Show("Сохранение печати в виде изображения и её непосредственная распечатка доступны только в зарегистрированной версии программы.", 
			null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			};
		файлМ.MenuItems.Add(сохранитьКакРисунокМ);
		файлМ.MenuItems.Add("-");
		MenuItem печатьМ = new MenuItem("Печать...");
		печатьМ.Click  += delegate{
			MessageBox.Show("Сохранение печати в виде изображения и её непосредственная распечатка доступны только в зарегистрированной версии программы.", 
			null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			};
		файлМ.MenuItems.Add(печатьМ);
		файлМ.MenuItems.Add("-");
		MenuItem выходМ = new MenuItem("Выход");
		выходМ.Click += new System.EventHandler(вых_Клик);
		файлМ.MenuItems.Add(выходМ);
		MenuItem справкаМ = new MenuItem("Справка");
		главноеМеню.MenuItems.Add(справкаМ);
		MenuItem файлСправкиМ = new MenuItem("Файл справки");
		файлСправкиМ.Click += new System.EventHandler(спр_Клик);
		справкаМ.MenuItems.Add(файлСправкиМ);
		Menu = главноеМеню;

		Эт.Location = new System.Drawing.Point(22, 42);
		Эт.Size = new System.Drawing.Size(560, 20);
		Эт.TextChanged += new System.EventHandler(_ЭтТекстИзменен);
		Controls.Add(Эт);

		рК1.AutoSize = true;
		рК1.Location = new System.Drawing.Point(22, 19);
		рК1.Size = new System.Drawing.Size(62, 17);
		рК1.Text = "Cтрока";
		// Each radio button's Tag holds the layout mode it stands for; рК_ИзменениеОтметки casts
		// the Tag back to НапрСтр1 and stores it on the selected string.
		рК1.Tag = НапрСтр1.стр;
		рК1.CheckedChanged += new System.EventHandler(рК_ИзменениеОтметки);
		рК1.Click += new System.EventHandler(рК1_Клик);
		Controls.Add(рК1);

		рК2.AutoSize = true;
		рК2.Location = new System.Drawing.Point(154, 19);
		рК2.Size = new System.Drawing.Size(113, 17);
		рК2.Text = "Обратная строка";
		рК2.Tag = НапрСтр1.обрСтр;
		рК2.CheckedChanged += new System.EventHandler(рК_ИзменениеОтметки);
		рК2.Click += new System.EventHandler(рК2_Клик);
		Controls.Add(рК2);

		рК3.AutoSize = true;
		рК3.Location = new System.Drawing.Point(325, 19);
		рК3.Size = new System.Drawing.Size(113, 17);
		рК3.Text = "Прямая строка";
		рК3.Tag = НапрСтр1.прямаяСтр;
		рК3.CheckedChanged += new System.EventHandler(рК_ИзменениеОтметки);
		рК3.Click += new System.EventHandler(рК3_Клик);
		Controls.Add(рК3);

		Над1.AutoSize = true;
		Над1.Location = new System.Drawing.Point(22, 130);
		Над1.Size = new System.Drawing.Size(106, 13);
		Над1.Text = "Межбуквенный";
		Controls.Add(Над1);

		Над7.AutoSize = true;
		Над7.Location = new System.Drawing.Point(22, 145);
		Над7.Size = new System.Drawing.Size(106, 13);
		Над7.Text = "интервал";
		Controls.Add(Над7);

		Над2.AutoSize = true;
		Над2.Location = new System.Drawing.Point(479, 145);
		Над2.Size = new System.Drawing.Size(91, 13);
		Над2.Text = "Ширина круга";
		Controls.Add(Над2);

		Над3.AutoSize = true;
		Над3.Location = new System.Drawing.Point(409, 112);
		Над3.Size = new System.Drawing.Size(88, 13);
		Над3.Text = "Радиус круга";
		Controls.Add(Над3);

		Над4.AutoSize = true;
		Над4.Location = new System.Drawing.Point(110, 110);
		Над4.Size = new System.Drawing.Size(128, 13);
		Над4.Text = "Межстрочный";
		Controls.Add(Над4);

		Над6.AutoSize = true;
		Над6.Location = new System.Drawing.Point(115, 125);
		Над6.Size = new System.Drawing.Size(128, 13);
		Над6.Text = "интервал";
		Controls.Add(Над6);

		Над5.AutoSize = true;
		Над5.Location = new System.Drawing.Point(259, 340);
		Над5.Size = new System.Drawing.Size(88, 13);
		Над5.Text = "Размер";
		Controls.Add(Над5);

		Над8.AutoSize = true;
		Над8.Location = new System.Drawing.Point(259, 354);
		Над8.Size = new System.Drawing.Size(88, 13);
		Над8.Text = "рисунка";
		Controls.Add(Над8);

		Вс1.Items.AddRange(new object[] { "первая строка", "вторая строка", "третья строка", "четвертая строка", 
		"пятая строка", "шестая строка", "седьмая строка", "восьмая строка", "девятая строка", "десятая строка" });
		Вс1.Location = new System.Drawing.Point(22, 77);
		Вс1.Size = new System.Drawing.Size(152, 20);
		Вс1.SelectedIndexChanged += new System.EventHandler(Вс1_ИзмененИндекс);
		// DropDownList allows only list items, so once Load sets an index, SelectedIndex stays
		// within the array bounds.
		Вс1.DropDownStyle = ComboBoxStyle.DropDownList;
		Controls.Add(Вс1);

		Вс2.Items.AddRange(new object[] { "первый круг", "второй круг", "третий круг", "четвертый круг", 
		"пятый круг", "шестой круг", "седьмой круг", "восьмой круг" });
		Вс2.Location = new System.Drawing.Point(409, 77);
		Вс2.Size = new System.Drawing.Size(131, 20);
		Вс2.SelectedIndexChanged += new System.EventHandler(Вс2_ИзмененИндекс);
		Вс2.DropDownStyle = ComboBoxStyle.DropDownList;
		Controls.Add(Вс2);

		Ползун.Minimum = 1;
		Ползун.Maximum = 98;
		// The value is set before ValueChanged is attached, so the handler, which indexes массивЭл
		// with Вс2.SelectedIndex, does not run while Вс2 has no selection.
		Ползун.Value = 2;
		Ползун.Location = new System.Drawing.Point(409, 142);
		Ползун.Orientation = Orientation.Vertical;
		Ползун.Size = new System.Drawing.Size(45, 188);
		Ползун.ValueChanged += new System.EventHandler(Ползун_ИзмененоЗначение);
		Controls.Add(Ползун);

		Ползун1.Location = new System.Drawing.Point(124, 142);
		Ползун1.Size = new System.Drawing.Size(45, 188);
		// Range 20–98 fits text laid on a circle; рК3 and a straight-line string raise Maximum to
		// 168.
		Ползун1.Minimum = 20;
		Ползун1.Maximum = 98;
		Ползун1.Value = 92;
		Ползун1.Orientation = Orientation.Vertical;
		Ползун1.ValueChanged += new System.EventHandler(Ползун1_ИзмененоЗначение);
		Controls.Add(Ползун1);

		кн1.Location = new System.Drawing.Point(22, 211);
		кн1.Size = new System.Drawing.Size(60, 40);
		кн1.Text = "Шрифт";
		кн1.Click += new System.EventHandler(кн1_ВыборШрифта);
		Controls.Add(кн1);

		кн2.Location = new System.Drawing.Point(154, 350);
		кн2.Size = new System.Drawing.Size(60, 40);
		кн2.Text = "Рисунок";
		кн2.Click += new System.EventHandler(кн2_Рисунок);
		Controls.Add(кн2);

		кн3.Location = new System.Drawing.Point(22, 285);
		кн3.Size = new System.Drawing.Size(60, 40);
		кн3.Click += new System.EventHandler(кн3_ВыборЦвета);
		кн3.Text = "Цвет    строки";
		Controls.Add(кн3);

		кн4.Location = new System.Drawing.Point(479, 281);
		кн4.Size = new System.Drawing.Size(60, 40);
		кн4.Click += new System.EventHandler(кн4_ВыборЧернил);
		кн4.Text = "Цвет   круга";
		Controls.Add(кн4);

		кн5.Location = new System.Drawing.Point(370, 350);
		кн5.Size = new System.Drawing.Size(60, 40);
		кн5.Click += new System.EventHandler(кн5_ЦветГерба);
		кн5.Text = "Цвет   рисунка";
		Controls.Add(кн5);

		Цс1.Minimum = 1.00M;
		Цс1.Maximum = 45.00M;
		// As with the sliders, Value is assigned before ValueChanged is attached, so no array
		// write happens during construction.
		Цс1.Value = 5.80M;
		Цс1.Increment = 0.10M;
		Цс1.DecimalPlaces = 2;
		Цс1.Location = new System.Drawing.Point(22, 165);
		Цс1.Size = new System.Drawing.Size(60, 20);
		Цс1.ValueChanged += new System.EventHandler(Цс1_ИзмененоЗначение);
		Controls.Add(Цс1);

		Цс2.Minimum = 1.00M;
		Цс2.Maximum = 12.00M;
		Цс2.Value = 2.00M;
		Цс2.Increment = 1.00M;
		Цс2.DecimalPlaces = 2;
		Цс2.Location = new System.Drawing.Point(479, 165);
		Цс2.Size = new System.Drawing.Size(60, 20);
		Цс2.ValueChanged += new System.EventHandler(Цс2_ИзмененоЗначение);
		Controls.Add(Цс2);

		Цс3.Minimum = 20.00M;
		Цс3.Maximum = 200.00M;
		// 64 matches the 64-pixel side of the initial копКарт.
		Цс3.Value = 64.00M;
		Цс3.Increment = 2.00M;
		Цс3.DecimalPlaces = 2;
		Цс3.Location = new System.Drawing.Point(259, 374);
		Цс3.Size = new System.Drawing.Size(60, 20);
		Цс3.ValueChanged += new System.EventHandler(Цс3_ИзмененоЗначение);
		Controls.Add(Цс3);

		// а is passed to DrawEllipse as x and y and в as width and height, so в = 200 − 2·а keeps
		// the circle centred: а = 2 gives в = 196, a circle from 2 to 198.
		массивЭл[0] = new Эллипс1();
		массивЭл[0].пц = Color.Blue;
		массивЭл[0].пр = (float)Цс2.Value;
		массивЭл[0].а = 2;
		массивЭл[0].в = 200 - массивЭл[0].а * 2;
		массивЭл[1] = new Эллипс1();
		массивЭл[1].пц = Color.Blue;
		массивЭл[1].пр = 1f;
		массивЭл[1].а = 6;
		массивЭл[1].в = 200 - массивЭл[1].а * 2;
		массивЭл[2] = new Эллипс1();
		массивЭл[2].пц = Color.Blue;
		массивЭл[2].пр = 1f;
		массивЭл[2].а = 40;
		массивЭл[2].в = 200 - массивЭл[2].а * 2;
		массивЭл[3] = new Эллипс1();
		массивЭл[3].пц = Color.Blue;
		массивЭл[3].пр = 1f;
		// Circles with а of 1 or less are not drawn, so entries 3–7 start hidden until their
		// slider is moved.
		массивЭл[3].а = 1;
		массивЭл[3].в = 200 - массивЭл[3].а * 2;
		массивЭл[4] = new Эллипс1();
		массивЭл[4].пц = Color.Blue;
		массивЭл[4].пр = 1f;
		массивЭл[4].а = 1;
		массивЭл[4].в = 200 - массивЭл[3].а * 2;
		массивЭл[5] = new Эллипс1();
		массивЭл[5].пц = Color.Blue;
		массивЭл[5].пр = 1f;
		массивЭл[5].а = 1;
		массивЭл[5].в = 200 - массивЭл[3].а * 2;
		массивЭл[6] = new Эллипс1();
		массивЭл[6].пц = Color.Blue;
		массивЭл[6].пр = 1f;
		массивЭл[6].а = 1;
		массивЭл[6].в = 200 - массивЭл[3].а * 2;
		массивЭл[7] = new Эллипс1();
		массивЭл[7].пц = Color.Blue;
		массивЭл[7].пр = 1f;
		массивЭл[7].а = 1;
		массивЭл[7].в = 200 - массивЭл[3].а * 2;

		// Every string starts empty, blue, in a 10-point font and in the along-the-circle mode;
		// вывод is the distance used when its letters are drawn.
		массивСтр[0] = new Строчка1();
		массивСтр[0].текст = "";
		массивСтр[0].шрифт = new Font("MS Mincho", 10F);
		массивСтр[0].кисти = Color.Blue;
		массивСтр[0].вывод = 92;
		массивСтр[0].напрСтр = НапрСтр1.стр;

		массивСтр[1] = new Строчка1();
		массивСтр[1].текст = "";
		массивСтр[1].шрифт = new Font("MS Mincho", 10F);
		массивСтр[1].кисти = Color.Blue;
		массивСтр[1].вывод = 77;
		массивСтр[1].напрСтр = НапрСтр1.стр;

		массивСтр[2] = new Строчка1();
		массивСтр[2].текст = "";
		массивСтр[2].шрифт = new Font("MS Mincho", 10F);
		массивСтр[2].кисти = Color.Blue;
		массивСтр[2].вывод = 76;
		массивСтр[2].напрСтр = НапрСтр1.стр;

		массивСтр[3] = new Строчка1();
		массивСтр[3].текст = "";
		массивСтр[3].шрифт = new Font("MS Mincho", 10F);
		массивСтр[3].кисти = Color.Blue;
		массивСтр[3].вывод = 58;
		массивСтр[3].напрСтр = НапрСтр1.стр;

		массивСтр[4] = new Строчка1();
		массивСтр[4].текст = "";
		массивСтр[4].шрифт = new Font("MS Mincho", 10F);
		массивСтр[4].кисти = Color.Blue;
		массивСтр[4].вывод = 60;
		массивСтр[4].напрСтр = НапрСтр1.стр;

		массивСтр[5] = new Строчка1();
		массивСтр[5].текст = "";
		массивСтр[5].шрифт = new Font("MS Mincho", 10F);
		массивСтр[5].кисти = Color.Blue;
		массивСтр[5].вывод = 47;
		массивСтр[5].напрСтр = НапрСтр1.стр;

		массивСтр[6] = new Строчка1();
		массивСтр[6].текст = "";
		массивСтр[6].шрифт = new Font("MS Mincho", 10F);
		массивСтр[6].кисти = Color.Blue;
		массивСтр[6].вывод = 92;
		массивСтр[6].напрСтр = НапрСтр1.стр;

		массивСтр[7] = new Строчка1();
		массивСтр[7].текст = "";
		массивСтр[7].шрифт = new Font("MS Mincho", 10F);
		массивСтр[7].кисти = Color.Blue;
		массивСтр[7].вывод = 92;
		массивСтр[7].напрСтр = НапрСтр1.стр;

		массивСтр[8] = new Строчка1();
		массивСтр[8].текст = "";
		массивСтр[8].шрифт = new Font("MS Mincho", 10F);
		массивСтр[8].кисти = Color.Blue;
		массивСтр[8].вывод = 92;
		массивСтр[8].напрСтр = НапрСтр1.стр;

		массивСтр[9] = new Строчка1();
		массивСтр[9].текст = "";
		массивСтр[9].шрифт = new Font("MS Mincho", 10F);
		массивСтр[9].кисти = Color.Blue;
		массивСтр[9].вывод = 92;
		массивСтр[9].напрСтр = НапрСтр1.стр;

		Эр1.Location = new System.Drawing.Point(190, 130);
		Эр1.Size = new System.Drawing.Size(200, 200);
		// The same method is also called directly with null arguments after every edit; it draws
		// into _битобр, not into the Graphics of the event.
		Эр1.Paint += new System.Windows.Forms.PaintEventHandler(_ПриПрорисовке);
		Controls.Add(Эр1);
	}

	/// <summary>
	/// Applies the chosen font to the string selected in Вс1 only; cancelling leaves everything
	/// unchanged.
	/// </summary>
	void кн1_ВыборШрифта(object источник, EventArgs ас)
	{   
		FontDialog фиДиал = new FontDialog();
		фиДиал.AllowVectorFonts = true;
		if (фиДиал.ShowDialog() == DialogResult.OK)
		{
			массивСтр[Вс1.SelectedIndex].шрифт = фиДиал.Font;
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}
	}

	/// <summary>
	/// Only .bmp files are offered. The remap below and the redraw run even when the dialog is
	/// cancelled.
	/// </summary>
	void кн2_Рисунок(object источник, EventArgs ас)
	{
		OpenFileDialog открФайлДиалогГерб = new OpenFileDialog();
		открФайлДиалогГерб.Filter = "Изображение|*.bmp";
		открФайлДиалогГерб.AddExtension = true;
		открФайлДиалогГерб.ValidateNames = true;
		if (открФайлДиалогГерб.ShowDialog() == DialogResult.OK)
		{
			герб = Image.FromFile(открФайлДиалогГерб.FileName);
			гербПуть = открФайлДиалогГерб.FileName;
		}

		// Only entry 1 is filled in, mapping white to transparent; because SetRemapTable replaces
		// the whole table, a black-to-colour mapping set earlier by кн5 is dropped here.
		ColorMap[] remapTable = new ColorMap[] { new ColorMap(), new ColorMap() };
		remapTable[1].OldColor = Color.White;
		remapTable[1].NewColor = Color.Transparent;
		аи1.SetRemapTable(remapTable);
		
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	void кн3_ВыборЦвета(object источник, EventArgs ас)
	{
		ColorDialog цвДиалог = new ColorDialog();
		if (цвДиалог.ShowDialog() == DialogResult.OK)
		{
			массивСтр[Вс1.SelectedIndex].кисти = цвДиалог.Color;
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}
	}

	/// <summary>
	/// Besides the colour, this also copies the width now in Цс2 into the selected circle.
	/// </summary>
	void кн4_ВыборЧернил(object источник, EventArgs ас)
	{
		ColorDialog цвДиалогЧернил = new ColorDialog();
		if (цвДиалогЧернил.ShowDialog() == DialogResult.OK)
		{
			массивЭл[Вс2.SelectedIndex].пц = цвДиалогЧернил.Color;
			массивЭл[Вс2.SelectedIndex].пр = (float)Цс2.Value;
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}
	}

	/// <summary>
	/// Remaps black to the chosen colour and white to transparent, so a black-on-white picture is
	/// drawn in that colour with no background.
	/// </summary>
	void кн5_ЦветГерба(object источник, EventArgs ас)
	{
		ColorDialog ColDial = new ColorDialog();
		if (ColDial.ShowDialog() == DialogResult.OK)
		{
			гербЦвет = ColDial.Color;
			ColorMap[] remapTable = new ColorMap[] { new ColorMap(), new ColorMap() };
			remapTable[0].OldColor = Color.Black;
			remapTable[0].NewColor = ColDial.Color;
			remapTable[1].OldColor = Color.White;
			remapTable[1].NewColor = Color.Transparent;
			аи1.SetRemapTable(remapTable);
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}
	}

	/// <summary>
	/// Rebuilds the whole image from the arrays on each call: clear to white, draw circles, then
	/// strings letter by letter, then the picture. Both arguments are ignored, which is why callers
	/// pass null.
	/// </summary>
	void _ПриПрорисовке(object источник, PaintEventArgs асп)
	{
		Graphics g = Graphics.FromImage(_битобр);
		g.Clear(Color.White);
		g.TextRenderingHint = TextRenderingHint.AntiAlias;

		foreach (Эллипс1 эл1 in массивЭл)
		{
			// Circles with а of 1 or less are skipped; the slider minimum of 1 is the way to hide
			// a circle.
			if (эл1.а > 1)
				g.DrawEllipse(new Pen(эл1.пц, эл1.пр), эл1.а, эл1.а, эл1.в, эл1.в);
		}

		// Moves the origin to the centre of the 200×200 image (Height and Width are equal here)
		// and turns the axes by −135°, so circular text starts from that angle.
		g.TranslateTransform(Эр1.Height / 2, Эр1.Width / 2);
		g.RotateTransform(-135.0F);
		// The transform is shared and not reset between strings, so each string in a rotating mode
		// starts at the angle where the previous string ended, and a straight-line string leaves
		// the rotation at zero for the strings after it.
		foreach (Строчка1 стр1 in массивСтр)
		{
			// Horizontal offset used only in straight-line mode; it starts at 15 pixels for every
			// string.
			float пос = 15;
			{
				foreach (char буква in  стр1.текст)
				{
					// Straight-line mode: the transform is reset so the letter is drawn at the
					// unrotated point (пос, вывод), then пос advances by межбук pixels and the
					// origin is moved back to the centre.
					if (стр1.напрСтр == НапрСтр1.прямаяСтр)
					{
						g.ResetTransform();
						g.DrawString(буква.ToString(), стр1.шрифт, 
						new SolidBrush(стр1.кисти), пос, 
						стр1.вывод);
						пос += (float)стр1.межбук;
						g.TranslateTransform(Эр1.Height / 2, Эр1.Width / 2);
					}
					else
						if (стр1.напрСтр == НапрСтр1.стр)
						{
							// Along-the-circle mode: turn by межбук degrees, then draw the letter
							// at distance вывод above the centre in the turned frame, so the
							// rotations add up letter by letter.
							g.RotateTransform((float)стр1.межбук);
							g.DrawString(буква.ToString(), стр1.шрифт, 
							new SolidBrush(стр1.кисти), 0, 
							-стр1.вывод);
						}
						else
							if (стр1.напрСтр == НапрСтр1.обрСтр)
							{
								// Reverse mode: after a 180° turn, point (0, вывод) lies at the
								// same spot as (0, −вывод) before it, so the letter sits at the
								// same radius but is turned over; межбук is applied after drawing
								// and the −180° undoes the turn.
								g.RotateTransform(180);
								g.DrawString(буква.ToString(), стр1.шрифт, 
								new SolidBrush(стр1.кисти), 0, стр1.вывод);
								g.RotateTransform((float)стр1.межбук);
								g.RotateTransform(-180);
							}
				}
			}
		}
		// The picture is drawn last, on top, in untransformed coordinates and scaled from its full
		// size into копКарт through the remap in аи1.
		if (герб != null)
		{
			g.ResetTransform();
			g.DrawImage(герб, копКарт, 0, 0, 
			герб.Width, герб.Height, GraphicsUnit.Pixel, аи1);
			g.TranslateTransform(Эр1.Height / 2, Эр1.Width / 2);
		}
	}

	/// <summary>
	/// Selecting index 0 in both lists runs their change handlers, which copy the first string's
	/// and first circle's values into the controls before the first draw.
	/// </summary>
	void _ПриЗагрузке(object источник, EventArgs ас)
	{
		Вс1.SelectedIndex = 0;
		Вс2.SelectedIndex = 0;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	/// <summary>
	/// Setting Ползун.Value runs Ползун_ИзмененоЗначение, which recomputes в from а for the newly
	/// selected circle, and setting Цс2 writes the same width back.
	/// </summary>
	void Вс2_ИзмененИндекс(object источник, EventArgs ас)
	{
		Ползун.Value = массивЭл[Вс2.SelectedIndex].а;
		Цс2.Value = (decimal)массивЭл[Вс2.SelectedIndex].пр;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	/// <summary>
	/// Maximum is raised to 168 before Value is assigned because a straight-line string may hold a
	/// вывод above 98, which a TrackBar rejects when it is outside its range.
	/// </summary>
	void Вс1_ИзмененИндекс(object источник, EventArgs ас)
	{
		if (массивСтр[Вс1.SelectedIndex].напрСтр == НапрСтр1.прямаяСтр)
			Ползун1.Maximum = 168;
		// These assignments raise the controls' own change handlers, which write the same values
		// back into the newly selected string.
		Ползун1.Value = массивСтр[Вс1.SelectedIndex].вывод;
		Цс1.Value = массивСтр[Вс1.SelectedIndex].межбук;
		Эт.Text = массивСтр[Вс1.SelectedIndex].текст;
		if (массивСтр[Вс1.SelectedIndex].напрСтр == НапрСтр1.прямаяСтр)
		{
			рК3.Checked = true;
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}
		else
			if (массивСтр[Вс1.SelectedIndex].напрСтр == НапрСтр1.стр)
			{
				рК1.Checked = true;
				Эр1.Image = _битобр;
				_ПриПрорисовке(null, null);
			}
			else
				if (массивСтр[Вс1.SelectedIndex].напрСтр == НапрСтр1.обрСтр)
				{
					рК2.Checked = true;
					Эр1.Image = _битобр;
					_ПриПрорисовке(null, null);
				}
	}

	/// <summary>
	/// Example: value 40 gives в = 200 − 80 = 120, a circle from 40 to 160, centred in the image.
	/// </summary>
	void Ползун_ИзмененоЗначение(object источник, EventArgs ас)
	{
		массивЭл[Вс2.SelectedIndex].а = Ползун.Value;
		массивЭл[Вс2.SelectedIndex].в = 200 - Ползун.Value * 2;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	void Ползун1_ИзмененоЗначение(object источник, EventArgs ас)
	{
		массивСтр[Вс1.SelectedIndex].вывод = Ползун1.Value;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	/// <summary>
	/// Межбук is degrees per letter in the rotating modes and pixels per letter in straight-line
	/// mode.
	/// </summary>
	void Цс1_ИзмененоЗначение(object источник, EventArgs ас)
	{
		массивСтр[Вс1.SelectedIndex].межбук = Цс1.Value;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	void Цс2_ИзмененоЗначение(object источник, EventArgs ас)
	{
		массивЭл[Вс2.SelectedIndex].пр = (float)Цс2.Value;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	/// <summary>
	/// Centres a square of the chosen side: 64 gives (200 − 64) / 2 = 68; an odd side such as 65
	/// gives 135 / 2 = 67 by integer division.
	/// </summary>
	void Цс3_ИзмененоЗначение(object источник, EventArgs ас)
	{
		РазКарт = (int)Цс3.Value;
		РазКарт1 = (200 - (int)Цс3.Value) / 2;
		копКарт = new Rectangle(РазКарт1, РазКарт1, 
		РазКарт, РазКарт);

		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	/// <summary>
	/// Every keystroke updates the selected string's text and redraws.
	/// </summary>
	void _ЭтТекстИзменен(object источник, EventArgs ас)
	{
		массивСтр[Вс1.SelectedIndex].текст = Эт.Text;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	/// <summary>
	/// CheckedChanged fires for both the button being cleared and the one being set, so only the
	/// checked one writes its mode; the index check skips the case where Вс1 has no selection.
	/// </summary>
	void рК_ИзменениеОтметки(object источник, EventArgs ас)
	{
		RadioButton rb = (RadioButton)источник;
		if (rb.Checked && Вс1.SelectedIndex > -1)
		{
			массивСтр[Вс1.SelectedIndex].напрСтр = (НапрСтр1)rb.Tag;
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}
	}

	/// <summary>
	/// Only the slider range changes here; the mode itself is stored by рК_ИзменениеОтметки.
	/// </summary>
	void рК1_Клик(object источник, EventArgs ас)
	{
		Ползун1.Maximum = 98;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	void рК2_Клик(object источник, EventArgs ас)
	{
		Ползун1.Maximum = 98;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	/// <summary>
	/// Straight-line text is measured from the image's top-left corner, so the 20–168 range lets it
	/// reach most of the 200-pixel height.
	/// </summary>
	void рК3_Клик(object источник, EventArgs ас)
	{
		Ползун1.Maximum = 168;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);
	}

	/// <summary>
	/// Writes whatever image Эр1 currently shows to the chosen file.
	/// </summary>
	void сохр_Клик(object источник, EventArgs ас)
	{
		SaveFileDialog фд1 = new SaveFileDialog();
		фд1.Filter = "Изображение|*.bmp";
		фд1.AddExtension = true;
		фд1.ValidateNames = true;
		if (фд1.ShowDialog() == DialogResult.OK)
		{
			Эр1.Image.Save(фд1.FileName);
		}
	}
	
	/// <summary>
	/// Serialises all ten strings, all eight circles and the picture settings into one XML
	/// document; colours, fonts and the rectangle use their TypeConverter strings so загрузд_Клик
	/// can parse them back.
	/// </summary>
	void сохрд_Клик(object источник, EventArgs ас)
	{
		SaveFileDialog фд1 = new SaveFileDialog();
		фд1.InitialDirectory = Application.StartupPath;
		фд1.Filter = "Печать (*.stamp)|*.stamp";
		фд1.AddExtension = true;
		if (фд1.ShowDialog() == DialogResult.OK)
		{
			// The picture path is stored with the startup folder prefix removed, e.g. startup
			// folder C:\App and picture C:\App\pic.bmp give pic.bmp; a null path is written as an
			// empty string.
			XDocument xDoc = new XDocument(new XDeclaration("1.0","utf-8","yes"),
			new XElement("Печать",
			new XElement("МассивСтрок",
			массивСтр.Select(e =>
			new XElement("Строка",
            new XElement("Вывод", e.вывод),
			new XElement("Кисти", new ColorConverter().ConvertToString(e.кисти)),
			new XElement("Межбук", e.межбук.ToString()),
			new XElement("НапрСтр", e.напрСтр),
			new XElement("Текст", e.текст),
			new XElement("Шрифт", new FontConverter().ConvertToString(e.шрифт))
			))),
			new XElement("МассивЭл",
			массивЭл.Select(e =>
            new XElement("Эллипс",
            new XElement("а", e.а),
			new XElement("в", e.в),
			new XElement("пц", new ColorConverter().ConvertToString(e.пц)),
			new XElement("пр", e.пр.ToString())
			))),
			new XElement("Изображение",
			new XElement("Путь", (гербПуть ?? "").Replace(Application.StartupPath + Path.DirectorySeparatorChar, "")),
			new XElement("Цвет", new ColorConverter().ConvertToString(гербЦвет)),
			new XElement("Размер", new RectangleConverter().ConvertToString(копКарт))
			)));
			xDoc.Save(фд1.FileName);
		}
	}

	/// <summary>
	/// Restores state saved by сохрд_Клик; all elements must be present, since missing ones make
	/// the Element(...).Value calls throw.
	/// </summary>
	void загрузд_Клик(object sender, System.EventArgs e)
	{
		OpenFileDialog фд1 = new OpenFileDialog();
		фд1.InitialDirectory = Application.StartupPath;
		фд1.Filter = "Печать (*.stamp)|*.stamp";
		фд1.AddExtension = true;
		if (фд1.ShowDialog() == DialogResult.OK)
		{
			XElement xDoc = XElement.Load(фд1.FileName);
			XElement[] xStrok = xDoc.Element("МассивСтрок").Elements("Строка").ToArray();
			XElement[] xElip = xDoc.Element("МассивЭл").Elements("Эллипс").ToArray();
			XElement xImg = xDoc.Element("Изображение");
			// Records fill the arrays in file order from index 0, overwriting the existing
			// objects' fields rather than replacing them.
			int i = 0;
			foreach (XElement строка in xStrok)
			{
				массивСтр[i].вывод = Int32.Parse(строка.Element("Вывод").Value);
				массивСтр[i].кисти = (Color)new ColorConverter().ConvertFromString(строка.Element("Кисти").Value);
				// Межбук was written with ToString and is read with decimal.Parse, both using the
				// current culture's number format.
				массивСтр[i].межбук =  decimal.Parse(строка.Element("Межбук").Value);
				массивСтр[i].напрСтр = (НапрСтр1)Enum.Parse(typeof(НапрСтр1), строка.Element("НапрСтр").Value);
				массивСтр[i].текст = строка.Element("Текст").Value;
				массивСтр[i].шрифт = (Font)new FontConverter().ConvertFromString(строка.Element("Шрифт").Value);
				i++;
			}
			i = 0;
			foreach (XElement эллипс in xElip)
			{
				массивЭл[i].а = Int32.Parse(эллипс.Element("а").Value);
				массивЭл[i].в = Int32.Parse(эллипс.Element("в").Value);
				массивЭл[i].пр = float.Parse(эллипс.Element("пр").Value);
				массивЭл[i].пц = (Color)new ColorConverter().ConvertFromString(эллипс.Element("пц").Value);
				i++;
			}
			// A path containing a directory separator is opened as is; a bare name is looked up in
			// the startup folder, matching how сохрд_Клик shortened it.
			if (xImg.Element("Путь").Value != null)
			{
				// Any failure to open the picture is swallowed and the previous picture, if any,
				// stays in use; colour and rectangle are still restored.
				try
				{
					if (xImg.Element("Путь").Value.Contains(Path.DirectorySeparatorChar))
					{
						герб = Image.FromFile(xImg.Element("Путь").Value);
					}
					else
					{
						герб = Image.FromFile(Application.StartupPath + Path.DirectorySeparatorChar + xImg.Element("Путь").Value);
					}
				}
				catch
				{
				}
				гербЦвет = (Color)new ColorConverter().ConvertFromString(xImg.Element("Цвет").Value);
				ColorMap[] remapTable = new ColorMap[] { new ColorMap(), new ColorMap() };
				remapTable[0].OldColor = Color.Black;
				remapTable[0].NewColor = гербЦвет;
				remapTable[1].OldColor = Color.White;
				remapTable[1].NewColor = Color.Transparent;
				аи1.SetRemapTable(remapTable);
				копКарт = (Rectangle)new RectangleConverter().ConvertFromString(xImg.Element("Размер").Value);
			}
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
			// Copies the loaded values into the controls; their change handlers fire and write the
			// same values back to the selected entries.
			обн_Интерфейс();
		}
	}

	void вых_Клик(object источник, EventArgs ас)
	{
		Close();
	}

	/// <summary>
	/// Opens the help file next to the executable through the shell, so the program registered for
	/// its type shows it.
	/// </summary>
	void спр_Клик(object источник, EventArgs ас)
	{
		new System.Diagnostics.Process
		{
			StartInfo = {
			FileName = Application.StartupPath + Path.DirectorySeparatorChar + "Справка.mht",
			UseShellExecute = true,
			Verb = "open"}
		}.Start();
	}

	/// <summary>
	/// Reads the whole text file next to the executable on every paint and draws it at 5,5 with the
	/// form's font.
	/// </summary>
	void ф1_Прорисовка(object ф1, PaintEventArgs асп)
	{
		Graphics g = асп.Graphics;
		StreamReader читает = File.OpenText(Application.StartupPath + "//справка.txt");
		string строка = читает.ReadToEnd();
		g.DrawString(строка, this.Font, Brushes.Black, 5, 5);
		читает.Close();
	}

	/// <summary>
	/// Same control refresh as Вс1_ИзмененИндекс, plus the circle slider and picture size; setting
	/// Цс3 rebuilds копКарт from its width, so a non-square saved rectangle becomes square and
	/// centred.
	/// </summary>
	void обн_Интерфейс()
	{
		if (массивСтр[Вс1.SelectedIndex].напрСтр == НапрСтр1.прямаяСтр)
			Ползун1.Maximum = 168;
		Ползун1.Value = массивСтр[Вс1.SelectedIndex].вывод;
		Цс1.Value = массивСтр[Вс1.SelectedIndex].межбук;
		Эт.Text = массивСтр[Вс1.SelectedIndex].текст;
		if (массивСтр[Вс1.SelectedIndex].напрСтр == НапрСтр1.прямаяСтр)
		{
			рК3.Checked = true;
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}
		else
		if (массивСтр[Вс1.SelectedIndex].напрСтр == НапрСтр1.стр)
		{
			рК1.Checked = true;
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}
		else
		if (массивСтр[Вс1.SelectedIndex].напрСтр == НапрСтр1.обрСтр)
		{
			рК2.Checked = true;
			Эр1.Image = _битобр;
			_ПриПрорисовке(null, null);
		}

		Ползун.Value = массивЭл[Вс2.SelectedIndex].а;
		Цс3.Value = копКарт.Width;
		Эр1.Image = _битобр;
		_ПриПрорисовке(null, null);	
	}

	/// <summary>
	/// Created on first use from the resources embedded under the name "Печать6.Класс1" and cached
	/// in the static field.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(resourceMan, null))
			{
				resourceMan = new ResourceManager("Печать6.Класс1", typeof(Класс1).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Culture passed to resource lookups; while null, the current UI culture applies.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static System.Globalization.CultureInfo Culture
	{
		get
		{
			return resourceCulture;
		}
		set
		{
			resourceCulture = value;
		}
	}

	/// <summary>
	/// Fetches the "iconRES" resource on each read; the constructor uses it as the window icon.
	/// </summary>
	public static Icon iconRES
	{
		get
		{
			return (Icon)ResourceManager.GetObject("iconRES", resourceCulture);
		}
	}
}
}
