/*
 * Records a job's previous state, two flags and a three-by-two grid of counts in which -1 marks an
 * empty slot. The two bRedoCount overloads report whether any slot in the grid, or any slot in one
 * row, holds another value.
 */
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class RedoInfo
    {
        public bool bRedoCount()
        {
            // Checks all six slots. For example, {{-1,-1},{-1,3},{-1,-1}} returns true when it
            // reaches [1][1].
            for(int i=0; i<3; i++)
            {
                for(int j=0; j<2; j++)
                {
                    if (SharpTypeCount[i][j] != -1)
                    {
                        return true; 
                    }
                }
            }
            return false; 
        }

        public bool bRedoCount(int sharpType)
        {
            // sharpType must be 0, 1 or 2; any other value throws IndexOutOfRangeException.
            for (int j = 0; j < 2; j++)
            {
                if (SharpTypeCount[sharpType][j] != -1)
                {
                    return true;
                }
            }
            return false;

        }

        public RedoInfo()
        {
            SharpTypeCount = new int[][] { new int[] { -1, -1 }, new int[] { -1, -1 }, new int[] { -1, -1 } };         
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so SharpTypeCount exists before the other
        /// members are set.
        /// </summary>
        public RedoInfo(SuspendJobBean.JOB_STATE oldState,bool isGetField,bool isNewJob) :this ()
        {
            OldState = oldState;
            IsGetField = isGetField;  
            IsNewJob = isNewJob;    
        }

        [DataMember]
        public bool IsGetField { get; set; }
        [DataMember]
        public SuspendJobBean.JOB_STATE OldState { get; set; }
        [DataMember]
        public bool IsNewJob { get; set; }
        [DataMember]
        public int[][] SharpTypeCount { get; set; }
    }
}
