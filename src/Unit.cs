/*
 * Base for resources and entities: it holds the shared state fields, gives neutral defaults for
 * the program-related virtual methods that Entity overrides, and draws the unit as concentric
 * shapes centred on drawPosition, which Arena sets before calling draw.
 */
using System.Collections.Generic;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;

namespace Tierrai
{
    class Unit
    {
        public int id;
        public int version;
        public int generation;
        public int age; 
        public int mass;
        public int energy;
        public bool complete;
        /// <summary>
        /// Index on the ring; Entity.move keeps it within 0..arenaSize-1 and drawing re-wraps it by
        /// one arenaSize.
        /// </summary>
        public int position;
        public Color entityColor = Colors.White;
        public System.Windows.Point drawPosition;
        /// <summary>
        /// Shared list of all units; entities receive it from their constructor or parent, while a
        /// Resource leaves it null.
        /// </summary>
        public List<Unit> units;

        public virtual void update()
        {

        }

        /// <summary>
        /// Classifies by runtime type and does not use its parameter; only a plain Unit reports
        /// None.
        /// </summary>
        public UnitType getType(Entity subjectToEntity)
        {
            UnitType type = UnitType.None;
            if (this is Resource)
            {
                type = UnitType.Resource;
            }
            else if (this is Entity)
            {
                type = UnitType.Entity;
            }
            return type;
        }

        /// <summary>
        /// A resource just loses one mass; Entity also trims its program.
        /// </summary>
        public virtual void reduceMass()
        { 
            this.mass--;
        }

        public virtual string getVersionHistory()
        { 
            return "";
        }

        public virtual List<Cond_Act> getContent()
        {
            return null;
        }

        public virtual int getContentSize()
        {
            return 0;
        }

        private double getEnergyFactor()
        {
            // Energy 20 gives 1.0, which draw halves, so a full resource's rings are tinted
            // halfway to their colours.
            return (double)energy / Definitions.baseMassEnergy;
        }

        private double getContentFactor()
        {
            return (double)getContentSize() / Definitions.baseMassEnergy;
        }

        public virtual void addContent(Cond_Act instruction, bool finished)
        {
        }
    ////DRAWING

        public void draw(Canvas canvas)
        {
            // Example for a Lime entity with 19 instructions: the inner disc, diameter size/2,
            // uses factor 19/20/2 = 0.475, giving about (133, 255, 133), while a resource with no
            // program stays white. The blue and red rings, at 0.75 and 1.0 size, are both tinted
            // by energy.
            double size = Arena.unitSize;
            double thickness = size * 0.1;
                drawCircle(canvas, size * 0.5, Util.getFColor(entityColor, getContentFactor() / 2));
            if (complete)
            {
                // A thin dark grey ring at the disc's edge marks a complete program.
                drawTorus(canvas, size*0.5, thickness / 4, Colors.DarkGray);
            }
            drawTorus(canvas, size * 0.75, thickness, Util.getFColor(Colors.Blue, getEnergyFactor()/2));
            drawTorus(canvas, size, thickness, Util.getFColor(Colors.Red, getEnergyFactor()/2));

            if(this is Entity)
            {
                drawText(canvas, size, Colors.Black, id.ToString());
            }
        }

        public void drawTorus(Canvas canvas, double size, double thickness, Color color)
        {
            Ellipse ellipse = new Ellipse();
            ellipse.Width = size;
            ellipse.Height = size;

            SolidColorBrush brush = new SolidColorBrush(color);
            ellipse.Stroke = brush;
            ellipse.StrokeThickness = thickness;
            
            canvas.Children.Add(ellipse);
            // Width and height are the diameter, so offsetting by half centres the ellipse on
            // drawPosition.
            Canvas.SetLeft(ellipse, drawPosition.X - size/2);
            Canvas.SetTop(ellipse, drawPosition.Y - size/2);
        }

        public void drawCircle(Canvas canvas, double size, Color color)
        {
            Ellipse ellipse = new Ellipse();
            ellipse.Width = size;
            ellipse.Height = size;

            SolidColorBrush brush = new SolidColorBrush(color);
            ellipse.Fill = brush;

            canvas.Children.Add(ellipse);
            Canvas.SetLeft(ellipse, drawPosition.X - size / 2);
            Canvas.SetTop(ellipse, drawPosition.Y - size / 2);
        }

        public void drawText(Canvas canvas, double size, Color color, string text)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.FontSize = size / 2;

            SolidColorBrush brush = new SolidColorBrush(color);
            textBlock.Foreground = brush;

            textBlock.Width = size;
            textBlock.Height = size;
            textBlock.TextAlignment = TextAlignment.Center;

            canvas.Children.Add(textBlock);
            Canvas.SetLeft(textBlock, drawPosition.X - size / 2);
            // A size by size box centred horizontally; the top offset of size/2.5 puts the
            // half-size font near the vertical centre.
            Canvas.SetTop(textBlock, drawPosition.Y - size / 2.5);
        }


    }
}
