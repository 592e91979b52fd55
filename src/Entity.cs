/*
 * A self-replicating unit driven by a program of conditions and actions. Each update scans the
 * program block by block, a block being a run of conditions closed by an action, and the first
 * block whose conditions all hold runs its action and ends the tick. Actions move along the ring,
 * take energy and mass from a unit at the same position, clone a bare child, or copy the next
 * missing instruction into a same-version child. Copying the last instruction completes the child,
 * which may then mutate by inserting or removing a whole block and take a new version number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Tierrai
{
    class Entity : Unit
    {
        /// <summary>
        /// Global counters shared by all entities; each new entity or version takes the current
        /// value and increments it.
        /// </summary>
        public static int nextId = 1;
        public static int nextVersion = 1;

        private static Random rand = new Random();

        private string versionHistory;

        public Entity parent;

        private List<Cond_Act> content = new List<Cond_Act>();
        /// <summary>
        /// Index of the next instruction to read; reset to 0 at the start of every update.
        /// </summary>
        public int inPointer;

        /// <summary>
        /// Unit found by the last unit-type condition; later conditions in the same block test it
        /// instead of this entity, and it is cleared at every action.
        /// </summary>
        public Unit subject;

        /// <summary>
        /// Last chosen step (-1, 0 or 1), kept between moves and starting at 0.
        /// </summary>
        private int moveDirection;


        public Entity(int position, List<Unit> units)
        {
            this.position = position;
            this.units = units;
            this.id = generateId();

            entityColor = Colors.Lime;

            // Six blocks in priority order: move when own energy is low and an other-version
            // entity shares the spot; engage such an entity when own energy is high; engage a
            // resource; program an incomplete same-version entity; clone when own mass and energy
            // reach the clone level; otherwise move.
            content = new List<Cond_Act>
            {
                Cond_Act.Cond_Energy_Low, Cond_Act.Cond_Unit_Entity, Cond_Act.Cond_Version_Different, Cond_Act.Act_Move,
                Cond_Act.Cond_Energy_High, Cond_Act.Cond_Unit_Entity, Cond_Act.Cond_Version_Different, Cond_Act.Act_Engage,
                Cond_Act.Cond_Unit_Resource, Cond_Act.Act_Engage,
                Cond_Act.Cond_Unit_Entity, Cond_Act.Cond_Version_Same, Cond_Act.Cond_Incomplete, Cond_Act.Act_Program,
                Cond_Act.Cond_MassEnergy_Clone, Cond_Act.Cond_Unit_None, Cond_Act.Act_Clone,
                Cond_Act.Cond_Unit_None, Cond_Act.Act_Move
            };

            // Mass and energy start equal to program length (19), enough for a complete program
            // but below the clone threshold of 38.
            mass = content.Count;
            energy = content.Count;
            complete = true;
            // The root keeps the default version 0, so its history starts as "0"; versions taken
            // from nextVersion start at 1.
            versionHistory = version.ToString();
        }

        /// <summary>
        /// Clone constructor: the child starts with an empty program, zero mass and energy, age 0
        /// and complete false, and keeps the parent's version, history, colour, position and shared
        /// units list.
        /// </summary>
        public Entity(Entity parent)
        {
            this.parent = parent;
            this.units = parent.units;
            this.position = parent.position;

            generation = parent.generation + 1;
            version = parent.version;
            versionHistory = parent.versionHistory;
            entityColor = parent.entityColor;

            id = generateId();

            complete = false;
        }

        public override void update()
        {
            Cond_Act cond_act;
            bool conditionOK = true;
            bool doAction = false;

            inPointer = 0;
            // Conditions AND into conditionOK; each action either runs, when its whole block held,
            // and ends the scan, or resets conditionOK and subject so the next block starts fresh.
            // Conditions after the last action never trigger anything.
            while (inPointer < getContentSize() && !doAction)
            {
                cond_act = getNextContent();

                if (!cond_act.isAction()) //conditions
                {
                    // Every condition is evaluated even after one has failed, so a later unit-type
                    // condition can still replace subject within the block.
                    switch (cond_act)
                    {
                        case Cond_Act.Cond_Unit_None:
                            conditionOK &= findSubject(UnitType.None);
                            break;
                        case Cond_Act.Cond_Unit_Resource:
                            conditionOK &= findSubject(UnitType.Resource);
                            break;
                        case Cond_Act.Cond_Unit_Entity:
                            conditionOK &= findSubject(UnitType.Entity);
                            break;
                        case Cond_Act.Cond_Complete:
                            conditionOK &= isComplete();
                            break;
                        case Cond_Act.Cond_Incomplete:
                            conditionOK &= !isComplete();
                            break;
                        case Cond_Act.Cond_Energy_Low:
                            conditionOK &= (getEnergyLevel() == EnergyLevel.Low);
                            break;
                        case Cond_Act.Cond_Energy_High:
                            conditionOK &= (getEnergyLevel() == EnergyLevel.High);
                            break;
                        case Cond_Act.Cond_MassEnergy_BelowClone:
                            conditionOK &= (getMassEnergyLevel() == MassEnergyLevel.BelowClone);
                            break;
                        case Cond_Act.Cond_MassEnergy_Clone:
                            conditionOK &= (getMassEnergyLevel() == MassEnergyLevel.Clone);
                            break;
                        case Cond_Act.Cond_Version_Same:
                            conditionOK &= isSameVersion();
                            break;
                        case Cond_Act.Cond_Version_Different:
                            conditionOK &= !isSameVersion();
                            break;
                    }
                }
                else //actions
                {
                    if (conditionOK)
                    {
                        switch (cond_act)
                        {
                            case Cond_Act.Act_Move:
                                move();
                                break;
                            case Cond_Act.Act_Engage:
                                engage();
                                break;
                            case Cond_Act.Act_Clone:
                                clone();
                                break;
                            case Cond_Act.Act_Program:
                                program();
                                break;
                        }
                        // Only one action runs per update, even one that changes nothing, such as
                        // move with no energy.
                        doAction = true;
                    }
                    conditionOK = true;
                    subject = null;
                }

            }

            // Age counts updates; TierraiProcess reports the largest age per version.
            age++;
        }

        /// <summary>
        /// Attempt to find a unit with the specified type at same position
        /// </summary>
        /// <param name="findType">UnitType to find</param>
        /// <returns>Whether target unit has been found</returns>
        private bool findSubject(UnitType findType)
        {
            this.subject = null;
            // Takes the first match in list order. With no match the result is true only for
            // UnitType.None, and subject stays null.
            foreach (Unit unit in units)
            {
                if (unit != this && unit.position == this.position && unit.getType(this) == findType)
                {
                    subject = unit;
                    return true;
                }
            }
            return findType == UnitType.None;
        }

        private void move()
        {
            if (energy > 0)
            {
                double rand0 = rand.NextDouble();
                // With probability 0.333 a new direction is drawn (left, stay or right, about a
                // third each); otherwise the previous one repeats. Moving costs no energy.
                // Example: position 0 with -1 gives (0 - 1 + 1000) % 1000 = 999.
                if (rand0 < 0.333)
                {
                    rand0 = rand.NextDouble();
                    if (rand0 < 0.333)
                    {
                        moveDirection = -1; // left
                    }
                    else if (rand0 >= 0.667)
                    {
                        moveDirection = 1; //  right
                    }
                    else
                    {
                        moveDirection = 0; //  stay
                    }
                }
                // Wraps around the ring, so the position stays in 0..arenaSize-1.
                position = (position + moveDirection + Definitions.arenaSize) % Definitions.arenaSize;
            }
        }

        private void engage()
        {

            // Needs a subject still at this position. Against an entity with energy, both lose one
            // energy and the call ends while this entity has energy; with its own energy at 0 it
            // falls through to taking mass. Against a resource it gains one energy, capped by its
            // mass before the mass transfer, then takes one mass.
            if (subject != null && subject.position == position)
            {
                if (subject.energy > 0)
                {
                    if (subject is Entity)
                    {
                        if (energy > 0)
                        {
                            energy--;
                            subject.energy--;
                            return;
                        }
                    }
                    else
                    {
                        energy++;
                        subject.energy--;
                        // Example: a 19/19 entity draining a 20/20 resource reaches energy 20, is
                        // capped back to 19, then its mass becomes 20 and the resource is left at
                        // 19/19.
                        if (energy > mass)
                        {
                            energy = mass;
                        }                    
                    }
                }
                // On an entity subject, reduceMass also trims its program to its new mass.
                if (subject.mass > 0)
                {
                    mass++;
                    subject.reduceMass();
                }
            }
        }

        private void clone()
        {
            // Costs one mass but no energy; reduceMass trims this program if mass falls below its
            // length. The child joins the shared list, and update clears subject right afterwards.
            if (mass > 0 && energy > 0)
            {
                subject = new Entity(this);
                this.reduceMass();
                units.Add(subject);
            }
        }

        private void program()
        {

            // Mass above program length means that after reduceMass the mass still covers the
            // program, so nothing is trimmed. The instruction copied is the one at the child's
            // current length, the next it lacks, and one energy and one mass move to the child; a
            // child already as long as this program gets nothing.
            if (subject != null 
                && mass > getContentSize() && energy > 0
                && subject.position == position && subject.version == version)
            {
                int subjectContentSize = subject.getContentSize();
                if (subjectContentSize < getContentSize())
                {
                    // Example: parent length 19 and child length 18 give finished true, so this
                    // copy completes the child.
                    bool finished = (subjectContentSize + 1) == getContentSize();

                    this.energy--;
                    this.reduceMass();

                    subject.energy++;
                    subject.mass++;
                    subject.addContent(content[subjectContentSize], finished);
                }
            }
        }

        /////////////// CONDITIONS

        private EnergyLevel getEnergyLevel()
        {
            // Tests subject when set, else this entity. Low means energy below half the program
            // length, with integer division: length 19 gives 9, so energy 8 is Low and 9 High; a
            // subject with an empty program is always High.
            int targetContentSize;

            if (subject != null)
            {
                targetContentSize = subject.getContentSize();
                if (subject.energy < targetContentSize / 2)
                {
                    return EnergyLevel.Low;
                }
                else return EnergyLevel.High;
            }

            targetContentSize = getContentSize();
            if (energy < targetContentSize / 2)
            {
                return EnergyLevel.Low;
            }
            else return EnergyLevel.High;
        }


        private MassEnergyLevel getMassEnergyLevel()
        {
            // Clone needs mass and energy both at least twice the program length; for a subject
            // the mass bar is one higher, e.g. a subject with 19 instructions needs mass 39 and
            // energy 38.
            int targetContentSize;

            if (subject != null)
            {
                targetContentSize = subject.getContentSize();
                if (subject.mass < targetContentSize * 2+1 || subject.energy < targetContentSize * 2)
                {
                    return MassEnergyLevel.BelowClone;
                }
                else return MassEnergyLevel.Clone;
            }

            targetContentSize = getContentSize();
            if (mass < targetContentSize * 2 || energy < targetContentSize * 2)
            {
                return MassEnergyLevel.BelowClone;
            }
            else return MassEnergyLevel.Clone;
        }

        public bool isComplete()
        {
            // Reports the subject's flag when a subject is set, otherwise this entity's.
            if (subject != null)
            {
                return subject.complete;
            }

            return complete;
        }


        public bool isSameVersion()
        {
            // False when no subject has been found.
            return subject != null && version == subject.version;
        }
        ///////////////



        private Cond_Act getNextContent()
        {
            if (inPointer < content.Count)
            {
                return content[inPointer++];
            }
            return Cond_Act.Cond_Unit_None;
        }
        /// <summary>
        /// Append an instruction; a completed unit may mutate into a new version
        /// </summary>
        public override void addContent(Cond_Act instruction, bool finished)
        {
            this.content.Add(instruction);
            this.complete = finished;
            // Mutation is tried only when this instruction completes the program, with probability
            // pMutateRate; the new version and random colour then set the child apart from its
            // parent, and complete stays true although the program changed.
            if (complete && rand.NextDouble() < Definitions.pMutateRate)
            {
                mutate();
                newVersion();
                entityColor = Util.getRandomColor();
            }
        }

        private void newVersion()
        {
            // History is a colon-separated chain of version numbers, e.g. "0:3" becoming "0:3:7".
            version = nextVersion++;
            versionHistory += ":" + version;
        }


        private void mutate()
        {
            List<Cond_Act> newBlock;
            int nBlocks = countBlocks();
            int blockLocation;
            // Half the time a random block is inserted at one of nBlocks + 1 boundaries; otherwise
            // one existing block is removed.
            if (rand.NextDouble() < 0.5) //add block
            {
                newBlock = createRandomBlock();
                blockLocation = rand.Next(nBlocks+1);
                insertBlock(newBlock, blockLocation);
            }
            else //remove block
            {
                // With no actions nBlocks is 0, so Next returns 0 and the removal runs from the
                // first instruction to the end, emptying the program.
                blockLocation = rand.Next(nBlocks);
                removeBlock(blockLocation);
            }
        }

        private int countBlocks()
        {
            int count = 0;
            foreach (Cond_Act instr in content)
            {
                if (instr.isAction())
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns where block blocki starts, just after the blocki-th action, or the program
        /// length if fewer blocks exist. Example: [C, A, C, C, A] gives 2 for blocki 1 and 5, the
        /// end, for blocki 2. If conditions follow the last action, blocki equal to the block count
        /// points at the first of them.
        /// </summary>
        private int getBlockLocation(int blocki)
        {
            int loc = content.Count;
            int c = 0;

            for (int i = 0; i < content.Count; i++)
            {
                if (c == blocki)
                {
                    loc = i;
                    break;
                }
                if (content[i].isAction()) { c++; }
            }

            return loc;
        }

        private void insertBlock(List<Cond_Act> block, int blockLocation)
        {
            int loc = getBlockLocation(blockLocation);

            this.content.InsertRange(loc, block);

        }

        /// <summary>
        /// Remove all contents up to and including the next action
        /// </summary>
        private void removeBlock(int blockLocation)
        {

            int loc = getBlockLocation(blockLocation);
            bool found = false;

            // If no action follows loc, everything from loc to the end is removed.
            while(loc < content.Count)
            {
                found = content[loc].isAction();
                content.RemoveAt(loc);
                if (found) { break; }
            }
        }
        private List<Cond_Act> createRandomBlock()
        {
            List<Cond_Act> block = new List<Cond_Act>();
            // Next(0, 10) gives 0 to 9 conditions, so a block has 1 to 10 instructions and always
            // ends in an action.
            int nConditions = rand.Next(0, 10);
            for (int i = 0; i < nConditions; i++)
            {
                block.Add(getRandomCondition());
            }
            block.Add(getRandomAction());
            return block;
        }

        /// <returns>Random condition (not action)</returns>
        private Cond_Act getRandomCondition()
        {
            Cond_Act act;
            // Draws integers below the number of Cond_Act names and retries until the value is not
            // an action.
            int nActs = Enum.GetNames(typeof(Cond_Act)).Length;
            do
            {
                act = (Cond_Act)rand.Next(nActs);
            } while (act.isAction());
            return act;
        }

        /// <returns>Random action (not condition)</returns>
        private Cond_Act getRandomAction()
        {
            Cond_Act act;
            int nActs = Enum.GetNames(typeof(Cond_Act)).Length;

            do
            {
                act = (Cond_Act)rand.Next(nActs);
            } while (!act.isAction());

            return act;
        }

        public override void reduceMass()
        { 
            this.mass--;
            // Keeps program length at most mass, and any trimming clears complete. Example: mass
            // 19 with 19 instructions drops to 18 and loses its last instruction.
            while (content.Count > mass)
            {
                content.RemoveAt(content.Count - 1);
                this.complete = false;
            }
        }

        public override string getVersionHistory()
        {
            return versionHistory;
        }

        public override List<Cond_Act> getContent()
        {
            // Returns the live list itself, so holders see later edits.
            return content;
        }

        public override int getContentSize()
        {
            return content.Count;
        }

        private static int generateId()
        {
            return nextId++;
        }

        public override string ToString()
        {
            string comp;
            if (complete)
            {
                comp = "!";
            }
            else
            {
                comp = " ";
            }
            // Example: "0007 V03 C:19! M:20 E:18", where ! marks a complete program.
            return String.Format("{0:D4} V{1:D2} C:{2:D2}{3} M:{4:D2} E:{5:D2}", id, version, content.Count, comp, mass, energy);
        }


    }
}
