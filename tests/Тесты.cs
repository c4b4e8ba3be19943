/*
 * xUnit tests that drive a live Класс1 form through its controls and menu items. Results are
 * checked by comparing PNG snapshots of the preview picture, by scanning its pixels, or by reading
 * saved files. Each test instance gets a fresh form and a fresh temporary folder, and Dispose
 * removes both. Controls are picked by type and position in the form's Controls collection.
 * Dialogs are answered by arming a timer with Ответить before the action that opens them, because
 * that action does not return until the modal dialog closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Печать6
{
/// <summary>
/// Каждый тест ведёт настоящую форму Класс1 через её элементы и меню,
/// а результат читает из предпросмотра или из записанного файла.
/// </summary>
public class Тесты : IDisposable
{
	Класс1 ф = new Класс1();
	/// <summary>
	/// A unique folder per test instance keeps saved files from colliding between tests; Dispose
	/// deletes it recursively.
	/// </summary>
	string каталог = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	public Тесты()
	{
		Directory.CreateDirectory(каталог);
		ф.Show();
	}

	public void Dispose()
	{
		ф.Dispose();
		Directory.Delete(каталог, true);
	}

	TextBox Эт => ф.Controls.OfType<TextBox>().Single();
	RadioButton рК(int н) => ф.Controls.OfType<RadioButton>().ElementAt(н);
	ComboBox Вс1 => ф.Controls.OfType<ComboBox>().ElementAt(0);
	ComboBox Вс2 => ф.Controls.OfType<ComboBox>().ElementAt(1);
	TrackBar Ползун => ф.Controls.OfType<TrackBar>().ElementAt(0);
	TrackBar Ползун1 => ф.Controls.OfType<TrackBar>().ElementAt(1);
	// Шрифт, Рисунок, Цвет строки, Цвет круга, Цвет рисунка
	Button кн(int н) => ф.Controls.OfType<Button>().ElementAt(н);
	// Межбуквенный интервал, Ширина круга, Размер рисунка
	NumericUpDown Цс(int н) => ф.Controls.OfType<NumericUpDown>().ElementAt(н);
	/// <summary>
	/// The cast to Bitmap is needed because pixel checks use GetPixel.
	/// </summary>
	Bitmap Рис => (Bitmap)ф.Controls.OfType<PictureBox>().Single().Image;

	MenuItem Пункт(string текст) =>
		ф.Menu.MenuItems.Cast<MenuItem>().SelectMany(м => м.MenuItems.Cast<MenuItem>()).Single(м => м.Text == текст);

	string Снимок()
	{
		using (MemoryStream п = new MemoryStream())
		{
			// Encoding the whole image as text lets two renders be compared with plain string
			// equality.
			Рис.Save(п, ImageFormat.Png);
			return Convert.ToBase64String(п.ToArray());
		}
	}

	// Сколько кругов пересекает верхняя половина среднего столбца предпросмотра.
	int Круги()
	{
		int круги = 0;
		// Walks column x=100 from y=1 to 99 and counts each step from a white pixel to a non-white
		// one. Every circle edge crossing the column adds one, so three rings give 3.
		for (int y = 1; y < 100; y++)
			if (Рис.GetPixel(100, y).ToArgb() != Color.White.ToArgb() && Рис.GetPixel(100, y - 1).ToArgb() == Color.White.ToArgb())
				круги++;
		return круги;
	}

	bool Есть(Color цвет)
	{
		// Checks a 200 by 200 area and needs an exact ARGB match, so blended shades of the colour
		// do not count.
		for (int x = 0; x < 200; x++)
			for (int y = 0; y < 200; y++)
				if (Рис.GetPixel(x, y).ToArgb() == цвет.ToArgb())
					return true;
		return false;
	}

	// Отвечает на диалог, который откроется следующим действием.
	static void Ответить(Action<Form> ответ)
	{
		Timer т = new Timer { Interval = 50 };
		т.Tick += delegate
		{
			// Takes the most recently opened modal form; if none is open yet, it waits for the
			// next tick.
			Form д = Application.OpenForms.Cast<Form>().LastOrDefault(ф => ф.Modal);
			if (д == null)
				return;
			// Disposing the timer first stops it from answering the same dialog again or catching
			// a later one.
			т.Dispose();
			ответ(д);
			(д.AcceptButton ?? д.Controls.OfType<Button>().First(к => к.Text == "OK")).PerformClick();
		};
		т.Start();
	}

	/// <summary>
	/// The file dialog's second ComboBox holds the typed file name.
	/// </summary>
	static void Файл(string путь) => Ответить(д => д.Controls.OfType<ComboBox>().ElementAt(1).Text = путь);

	static void Цвет(Color цвет) =>
		Ответить(д => д.Controls.OfType<Panel>().Single(п => п.GetType() == typeof(Panel)).BackColor = цвет);

	[Fact]
	public void Запуск()
	{
		Assert.Equal("Программа создания печатей", ф.Text);
		Assert.Equal(new[] { "Файл", "Справка" }, ф.Menu.MenuItems.Cast<MenuItem>().Select(м => м.Text));
		Assert.Equal("первая строка", Вс1.Text);
		Assert.Equal("первый круг", Вс2.Text);
		Assert.Equal(3, Круги());
		Assert.True(Есть(Color.Blue));
	}

	[Fact]
	public void ТекстСтроки()
	{
		string пусто = Снимок();
		Эт.Text = "ПЕЧАТЬ";
		string строка = Снимок();
		Assert.NotEqual(пусто, строка);
		рК(1).PerformClick();
		string обратная = Снимок();
		рК(2).PerformClick();
		string прямая = Снимок();
		// Empty text, plain text and the two other radio modes must each render a different image.
		Assert.Equal(4, new[] { пусто, строка, обратная, прямая }.Distinct().Count());
		Ползун1.Value = 150;
		string ниже = Снимок();
		Assert.NotEqual(прямая, ниже);
		Цс(0).Value = 12;
		Assert.NotEqual(ниже, Снимок());
	}

	[Fact]
	public void ДесятьСтрок()
	{
		Эт.Text = "ПЕРВАЯ";
		рК(2).PerformClick();
		Ползун1.Value = 60;
		Цс(0).Value = 10;
		// Switching to the second line shows its own values: empty text, first radio button, 77
		// and 5.90.
		Вс1.SelectedIndex = 1;
		Assert.Equal("", Эт.Text);
		Assert.True(рК(0).Checked);
		Assert.Equal(77, Ползун1.Value);
		Assert.Equal(5.90m, Цс(0).Value);
		Эт.Text = "ВТОРАЯ";
		рК(1).PerformClick();
		// Switching back restores everything set for the first line.
		Вс1.SelectedIndex = 0;
		Assert.Equal("ПЕРВАЯ", Эт.Text);
		Assert.True(рК(2).Checked);
		Assert.Equal(60, Ползун1.Value);
		Assert.Equal(10m, Цс(0).Value);
		Вс1.SelectedIndex = 1;
		Assert.Equal("ВТОРАЯ", Эт.Text);
		Assert.True(рК(1).Checked);
	}

	[Fact]
	public void ШрифтИЦветСтроки()
	{
		Эт.Text = "ПЕЧАТЬ";
		string мелко = Снимок();
		Ответить(д =>
		{
			ListBox размеры = д.Controls.OfType<ListBox>().First();
			размеры.SelectedIndex = размеры.FindStringExact("20");
		});
		кн(0).PerformClick();
		Assert.NotEqual(мелко, Снимок());
		Цвет(Color.Red);
		кн(2).PerformClick();
		Assert.True(Есть(Color.Red));
	}

	[Fact]
	public void Круг()
	{
		Вс2.SelectedIndex = 3;
		Ползун.Value = 20;
		// Fourth circle at slider 20 adds a crossing at the column, taking the count from 3 to 4.
		Assert.Equal(4, Круги());
		string тонкий = Снимок();
		Цс(1).Value = 6;
		Assert.NotEqual(тонкий, Снимок());
		Цвет(Color.Red);
		кн(3).PerformClick();
		Assert.True(Есть(Color.Red));
		// At slider value 1 the fourth circle no longer shows: the count falls back to 3 and no
		// red remains.
		Ползун.Value = 1;
		Assert.Equal(3, Круги());
		Assert.False(Есть(Color.Red));
	}

	[Fact]
	public void Рисунок()
	{
		string путь = Path.Combine(каталог, "герб.bmp");
		using (Bitmap герб = new Bitmap(64, 64))
		{
			using (Graphics g = Graphics.FromImage(герб))
			{
				g.Clear(Color.White);
				g.FillRectangle(Brushes.Black, 16, 16, 32, 32);
			}
			герб.Save(путь, ImageFormat.Bmp);
		}
		Файл(путь);
		кн(1).PerformClick();
		// Point (100,100) lies inside the black square of the 64 by 64 test image.
		Assert.Equal(Color.Black.ToArgb(), Рис.GetPixel(100, 100).ToArgb());
		Цвет(Color.Red);
		кн(4).PerformClick();
		Assert.Equal(Color.Red.ToArgb(), Рис.GetPixel(100, 100).ToArgb());
		// At the default size x=78 is outside the drawing; after size 100 it falls inside.
		Assert.Equal(Color.White.ToArgb(), Рис.GetPixel(78, 100).ToArgb());
		Цс(2).Value = 100;
		Assert.Equal(Color.Red.ToArgb(), Рис.GetPixel(78, 100).ToArgb());
	}

	[Fact]
	public void Сохранить()
	{
		string путь = Path.Combine(каталог, "печать.stamp");
		Эт.Text = "ПЕЧАТЬ";
		Файл(путь);
		Пункт("Сохранить...").PerformClick();
		XElement печать = XElement.Load(путь);
		Assert.Equal("Печать", печать.Name.LocalName);
		// The file holds ten line entries and eight ellipse entries even though only one line was
		// edited.
		Assert.Equal(10, печать.Element("МассивСтрок").Elements("Строка").Count());
		Assert.Equal(8, печать.Element("МассивЭл").Elements("Эллипс").Count());
		Assert.Equal("ПЕЧАТЬ", печать.Element("МассивСтрок").Element("Строка").Element("Текст").Value);
	}

	// Открывает в новом окне печать, сохранённую этим окном.
	void СохранитьИОткрыть(Action<XElement> правка = null)
	{
		string путь = Path.Combine(каталог, "печать.stamp");
		Файл(путь);
		Пункт("Сохранить...").PerformClick();
		if (правка != null)
		{
			XElement печать = XElement.Load(путь);
			правка(печать);
			печать.Save(путь);
		}
		// The old form is replaced, and Dispose later disposes the new one.
		ф.Dispose();
		ф = new Класс1();
		ф.Show();
		Файл(путь);
		Пункт("Открыть...").PerformClick();
	}

	[Fact]
	public void Открыть()
	{
		Эт.Text = "ПЕЧАТЬ";
		рК(1).PerformClick();
		Вс2.SelectedIndex = 3;
		Ползун.Value = 20;
		string сохранено = Снимок();
		// The saved image path is pointed at a file that does not exist, and the reopened preview
		// must still match.
		СохранитьИОткрыть(п => п.Element("Изображение").Element("Путь").Value = Path.Combine(каталог, "нет.bmp"));
		Assert.Equal(сохранено, Снимок());
		Assert.Equal("ПЕЧАТЬ", Эт.Text);
		Assert.True(рК(1).Checked);
	}

	[Fact]
	public void ПрямаяСтрокаНиже98()
	{
		рК(2).PerformClick();
		Ползун1.Value = 150;
		СохранитьИОткрыть();
		Assert.Equal(150, Ползун1.Value);
		Вс1.SelectedIndex = 1;
		рК(0).PerformClick();
		Вс1.SelectedIndex = 0;
		Assert.Equal(150, Ползун1.Value);
	}

	[Fact]
	public void ТолькоВЗарегистрированнойВерсии()
	{
		foreach (string пункт in new[] { "Сохранить как рисунок...", "Печать..." })
		{
			string предупреждение = null;
			// The warning text is read from a non-public field of the dialog via reflection.
			Ответить(д => предупреждение = (string)д.GetType().GetField("msgbox_text",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(д));
			Пункт(пункт).PerformClick();
			Assert.Contains("только в зарегистрированной версии", предупреждение);
		}
	}

	[Fact]
	public void Выход()
	{
		Пункт("Выход").PerformClick();
		Assert.True(ф.IsDisposed);
	}

	[Fact]
	public void ФайлСправки()
	{
		// CodeBase is a URI; LocalPath turns it into a file system path.
		string программа = new Uri(typeof(Класс1).Assembly.CodeBase).LocalPath;
		string справка = File.ReadAllText(Path.Combine(Path.GetDirectoryName(программа), "Справка.mht"));
		Assert.Contains("Content-Type: text/html", справка);
	}
}
}
