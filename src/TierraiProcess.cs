/*
 * Runs the simulation on a DispatcherTimer. init fills the unit list with evenly spaced resources
 * and starting entities, start begins ticking every timerInterval milliseconds, and each tick
 * updates every unit, removes drained ones, rebuilds per-version statistics, optionally redraws
 * and reports a status text to the observer. setVisOutput must be called before ticks can draw,
 * since it supplies the canvas. The timer raises Tick on the dispatcher thread, so updating and
 * drawing run in sequence on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Media;

namespace Tierrai
{
    public class TierraiProcess
    {
        private ProgressObserver progressObserver;

        private Canvas canvas;
        private List<Unit> units = new List<Unit>();
        private DispatcherTimer timer = new DispatcherTimer();

        private double textSize;

        private bool visOutput = false;
        /// <summary>
        /// True only while redraw runs; a tick that sees it set skips drawing.
        /// </summary>
        private bool redrawing = false;

        /// <summary>
        /// Number of ticks reported so far.
        /// </summary>
        private int progress;

        /// <summary>
        /// Rebuilt on every update, so a bound grid sees a clear followed by one add per version.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<VersionInfo> infos = new System.Collections.ObjectModel.ObservableCollection<VersionInfo>();
        private bool useArena = true;

        public TierraiProcess(ProgressObserver progressObserver)
        {
            this.progressObserver = progressObserver;
            timer.Interval = new TimeSpan(0, 0, 0, 0, Definitions.timerInterval);
            timer.Tick += timer_Tick;
        }

        public void reset()
        {
            // Resets the static Entity counters so ids and versions restart at 1 for a new run.
            Entity.nextId = 1;
            Entity.nextVersion = 1;
            units.Clear();
            infos.Clear();
            redrawing = false;
            progress = 0;
        }

        public void init()
        {
            reset();

            int resourcePos = 0;
            // Example: 1000 / 250 = 4, so resources sit at 0, 4, ..., 996; the floor of 1 stops a
            // zero step when there are more resources than positions.
            int space = Definitions.arenaSize / Definitions.nResourcesStart;
            if (space < 1) { space = 1; }
            for (int i = 0; i < Definitions.nResourcesStart; i++)
            {
                Resource resource = new Resource(resourcePos);
                units.Add(resource);
                resourcePos += space;
            }

            for (int i = 0; i < Definitions.nEntitiesStart; i++)
            {
                // Starting entities take positions 0, 1, and so on; a single entity shares
                // position 0 with the first resource.
                Entity entity = new Entity(i, units);
                units.Add(entity);
            }
        }

        public void setVisOutput(Canvas canvas, bool useArena=true)
        {
            this.canvas = canvas;
            this.useArena = useArena;
            visOutput = true;
        }

        public void start()
        {
            timer.Start();
        }

        public void stop()
        {
            timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            update();
            // Drawing is skipped while the canvas is not visible; the simulation still advances.
            if (visOutput && canvas.IsVisible && !redrawing)
            {
                redrawing = true;
                redraw();
                redrawing = false;
            }
            updateProgress();
        }

        /// <summary>
        /// Update all units
        /// </summary>
        private void update()
        {
            // Iterating a snapshot lets units add clones or be removed during the loop; clones
            // added this tick are first updated next tick. A unit is removed right after its own
            // update once mass and energy are both at most 0, which covers drained resources and a
            // clone not given mass or energy before its first update.
            foreach (Unit unit in units.ToArray())
            {
                unit.update();
                if (unit.mass <= 0 && unit.energy <= 0)
                {
                    units.Remove(unit);
                }
            }

            updateInfo();
        }

        /// <summary>
        /// Collect data per version
        /// </summary>
        private void updateInfo()
        {

            // Groups entities by version: the first entity of each version supplies history, its
            // live program list and colour, and every entity adds to the count and raises age to
            // the largest seen.
            VersionInfo vinfo = null;
            bool found = true;
            infos.Clear();

            foreach (Unit unit in units)
            {
                if (unit is Entity)
                {
                    found = false;
                    foreach (VersionInfo versioninfo in infos)
                    {
                        if (versioninfo.version == unit.version)
                        {
                            found = true;
                            vinfo = versioninfo;
                        }
                    }
                    if (!found)
                    {
                        vinfo = new VersionInfo(unit.version, unit.getVersionHistory(), unit.getContent(), unit.entityColor);
                        infos.Add(vinfo);
                    }
                    vinfo.nentities++;

                    if(unit.age > vinfo.age)
                    {
                        vinfo.age = unit.age;
                    }

                }
            }
        }

        private void updateProgress()
        {
            string text = "";
            int entitycount = 0, resourcecount = 0;
            foreach (Unit unit in units)
            {
                if (unit is Entity)
                {
                    entitycount++;
                }
                else if (unit is Resource)
                {
                    resourcecount++;
                }
            }
            // progress is shown before it is incremented, so the first report reads 0.
            text = String.Format("Entities: {0}\nResources: {1}\nProgress: {2}",
                entitycount, resourcecount, progress);
            progress++;

            progressObserver.updateProgress(text);
        }



        /// <summary>
        /// Redraw from scratch
        /// </summary>
        private void redraw()
        {
            double toppos;
            if (useArena)
            {
                // Arena mode clears the canvas and redraws every unit, resources included, as
                // rings.
                Arena.initDraw(canvas);
                textSize = Arena.unitSize;
                foreach (Unit unit in units)
                {
                    Arena.drawUnit(unit);
                }
            }
            else
            {
                toppos = 0;
                canvas.Children.Clear();

                // List mode writes one text line per entity, 2% of the canvas height apart, so
                // about 50 lines fit; text size is 2% of the diagonal and the font half of that.
                textSize = Math.Sqrt(Math.Pow(canvas.ActualWidth, 2) + Math.Pow(canvas.ActualHeight, 2)) * 0.02;

                foreach (Unit unit in units)
                {
                    if (unit is Entity)
                    {
                        // Positions outside the ring are moved back by one arenaSize.
                        if (unit.position < 0)
                        {
                            unit.position += Definitions.arenaSize;
                        }
                        if (unit.position >= Definitions.arenaSize)
                        {
                            unit.position -= Definitions.arenaSize;
                        }
                        drawText(unit.ToString(), 0, toppos, 0);
                        toppos += 0.02;
                    }
                }
            }

        }


        /// <summary>
        /// Make a text line into a canvas element
        /// </summary>
        private void drawText(string s, double vx, double vy, double rotation)
        {
            TextBlock textBlock = new TextBlock();

            Color textColor = Colors.Black;
                    
            textBlock.Text = s;
            textBlock.FontSize = textSize / 2;



            SolidColorBrush brush = new SolidColorBrush(textColor);
            textBlock.Foreground = brush;
            if (rotation != 0)
            {
                textBlock.RenderTransform = new RotateTransform(rotation);
            }

            canvas.Children.Add(textBlock);
            // vx and vy are fractions of the canvas width and height; rotation is in degrees.
            Canvas.SetLeft(textBlock, vx * canvas.ActualWidth);
            Canvas.SetTop(textBlock, vy * canvas.ActualHeight);
        }

    }


}
