/*
 * Snaps the scene view's last click coordinate to whichever of the selected polygon's first four
 * corner points lies closest to it. BindParams must run first, because it supplies the Scene and
 * binds the command to that scene's MainCS stack. CanExecute then requires a view with a selected
 * polygon, a recorded click and a draw type other than None. The move is reported as OK, and the
 * command is marked Ignore for undo.
 */
using System.Collections.Generic;
using Temper.Controller;

namespace Temper.Commands
{
    public class CommandCheckerMoveToNearestVertex : CommandWithCheckerForIgnore
    {
        Scene receiver;
        #region implemented abstract members of Command

        public override Command.EUnExecuteType SupportUnExecute
        {
            get
            {
                return EUnExecuteType.Ignore;
            }
        }

        /// <summary>
        /// The four distances are compared with &lt;=, so on a tie the lowest index wins. For
        /// example, if d0 = d1 = 2.0 and both are below d2 and d3, point 0 is chosen. Only indices
        /// 0 to 3 are read, so the selected polygon must supply at least four coordinates.
        /// </summary>
        protected override CommandResult ExecuteBody()
        {
            Point3d coordSetTo = null;
            var arrpoints = receiver.View.GetSelectedPolygonCoords;
            var lcc =receiver.View.LastClickCoordinate;
            float d0 = lcc.GetDistance(arrpoints[0]);
            float d1 = lcc.GetDistance(arrpoints[1]);
            float d2 = lcc.GetDistance(arrpoints[2]);
            float d3 = lcc.GetDistance(arrpoints[3]);
            
            if (d0 <= d1 && d0 <= d2 && d0 <= d3) 
            {
                coordSetTo = arrpoints[0];
            }
            else
                if (d1 <= d0 && d1 <= d2 && d1 <= d3)
                {
                    coordSetTo = arrpoints[1];
                }
                else
                    if (d2 <= d0 && d2 <= d1 && d2 <= d3)
                    {
                        coordSetTo = arrpoints[2];
                    }
                    else
                        if (d3 <= d0 && d3 <= d1 && d3 <= d2)
                        {
                            coordSetTo = arrpoints[3];
                        }

            receiver.View.LastClickCoordinate = coordSetTo;
            return new CommandResult(CommandResultEnum.OK, "ConcreteCommandMoveToNearestVertex");
        }

        public override bool CanExecute
        {
            get
            {
                return (receiver != null && receiver.View != null && receiver.View.IsPoligonSelected && receiver.View.LastClickCoordinate != null && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None);
            }
        }

        #endregion

        #region Command Constructor arguments
        
        /// <summary>
        /// Must be called before the command runs. There is no null test here, so a null Scene
        /// fails as soon as MainCS is read.
        /// </summary>
        public void BindParams(Scene receiver)
        {
            this.receiver = receiver;
            this.Stack = receiver.MainCS;
        }

        #endregion
	
    	
    }
}
