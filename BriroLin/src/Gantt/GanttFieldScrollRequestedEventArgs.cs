/*
 * Event data for a request to scroll a Gantt field, carrying the direction given at construction,
 * which stays changeable through its property.
 */
using System;

namespace BriroLin.Gantt
{
   class GanttFieldScrollRequestedEventArgs : EventArgs
   {
      [FlagsAttribute]
      public enum Directions { Up, Down, Left, Right, None };

      private Directions direction = Directions.None;

      public Directions Direction
      {
         get { return direction; }
         set { direction = value; }
      }

      public GanttFieldScrollRequestedEventArgs(Directions directions)
      {
         direction = directions;
      }
   }
}
