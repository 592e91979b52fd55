/*
 * Classifies an instruction: Act_Move, Act_Engage, Act_Clone and Act_Program are actions, and
 * every other value counts as a condition.
 */
namespace Tierrai
{
    static class Cond_Act_Methods
    {
        public static bool isAction(this Cond_Act cond_act)
        {
            switch (cond_act)
            {
                case Cond_Act.Act_Move:
                case Cond_Act.Act_Engage:
                case Cond_Act.Act_Clone:
                case Cond_Act.Act_Program:
                    return true;
                default:
                    return false;
            }
        }
    }
}
