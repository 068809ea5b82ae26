/*
 * Nine fixed benchmark instances, all using the shared EnginFailureRate1 model. Each constructor
 * call gives, in order, the failure-rate function, total workload, machine count, maintenance time
 * per stop, weight per stop, per-machine use times and per-machine offsets. The instances are
 * static and shared, so cT caches written during evaluation persist across every run that uses
 * them.
 */
using EvoBoat.EvoAlg.IntDivision;

namespace MachUtilPlanner
{
    public static class TestProblems
    {
        /// <summary>
        /// Smallest instance: workload 1600 over 10 machines, 8 time units per stop, weight 5.0.
        /// </summary>
        private static MachUtilProblem MUP1 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 1600, 10, 8, 5.0,
            new int[] { 298, 226, 1048, 982, 584, 1187, 999, 187, 1065, 333},
            new int[] { 46, 36, 21, 10, 18, 11, 9, 48, 9, 6 });
        /// <summary>
        /// Workload 3300 over 12 machines, with the longest stop time in the set, 24, and weight
        /// 4.0.
        /// </summary>
        private static MachUtilProblem MUP2 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 3300, 12, 24, 4.0,
            new int[] {916, 727, 469, 836, 151, 556, 900, 755, 345, 516, 196, 1038 },
            new int[] { 16, 16, 9, 52, 82, 83, 26, 61, 142, 92, 61, 31 });
        /// <summary>
        /// Workload 5000 over 25 machines, stop time 8, and weight 6.0, the highest weight of the
        /// set.
        /// </summary>
        private static MachUtilProblem MUP3 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 5000, 25, 8, 6.0,
            new int[] {495, 466, 453, 763, 680, 460, 702, 642, 732, 671, 630, 561,
            470, 634, 520, 614, 612, 672, 435, 605, 764, 458, 633, 559, 729},
            new int[] {87, 121, 75, 16, 84, 46, 12, 86, 48, 19, 12, 5,
            27, 64, 10, 0, 43, 57, 92, 25, 30, 55, 32, 110, 15});
        /// <summary>
        /// Workload 13700 over 27 machines, stop time 16, weight 5.0.
        /// </summary>
        private static MachUtilProblem MUP4 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 13700, 27, 16, 5.0,
            new int[] {459, 387, 768, 605, 437, 551, 618, 493, 587, 584, 621, 536, 651, 501, 660, 675, 540,
            743, 716, 585, 527, 471, 527, 643, 571, 258, 447 },
            new int[] { 79, 91, 72, 14, 114, 18, 80, 1, 100, 72, 62, 38, 35, 97, 59, 78, 48,
            17, 76, 49, 63, 135, 88, 69, 36, 67, 114 });
        /// <summary>
        /// Workload 14600 over 35 machines, stop time 8, weight 1.5; a zero offset leaves that
        /// machine its whole first interval.
        /// </summary>
        private static MachUtilProblem MUP5 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 14600, 35, 8, 1.5,
            new int[] {23, 650, 718, 838, 1171, 1053, 452, 468, 1197, 402, 623, 846, 1134, 715, 450, 695,
            311, 1009, 626, 997, 552, 1034, 780, 773, 1147, 1199, 661, 1199, 162, 877, 839, 446, 730, 1193, 719},
            new int[] {18, 35, 72, 16, 4, 23, 42, 84, 19, 21, 91, 54, 22, 24, 43, 10,
            18, 5, 94, 22, 101, 19, 60, 62, 6, 1, 22, 4, 0, 31, 20, 70, 37, 16, 64 });
        /// <summary>
        /// Workload 18800 over 32 machines, stop time 12, weight 0.5, so stops weigh less than in
        /// the first five instances.
        /// </summary>
        private static MachUtilProblem MUP6 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 18800, 32, 12, 0.5,
            new int[] { 650, 527, 723, 519, 583, 590, 673, 673, 744, 636, 694, 446, 452, 619, 541, 737,
            916, 502, 445, 773, 562, 697, 739, 541, 539, 483, 823, 510, 683, 784, 846, 496 },
            new int[] {66, 9, 48, 75, 21, 71, 84, 12, 69, 17, 24, 142, 63, 75, 23, 4,
            43, 29, 143, 30, 27, 44, 31, 46, 18, 50, 1, 33, 48, 0, 5, 21});
        /// <summary>
        /// Workload 26000 over 55 machines, stop time 16, weight 0.3.
        /// </summary>
        private static MachUtilProblem MUP7 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 26000, 55, 16, 0.3,
            new int[] {663, 1123, 894, 644, 1057, 1190, 854, 1092, 1185, 20, 127, 990,
            814, 906, 744, 666, 970, 789, 614, 92, 298, 494, 455, 402, 49, 605, 160,
            495, 589, 826, 671, 688, 417, 432, 689, 978, 7, 372, 676, 824, 219, 337, 347,
            124, 361, 1175, 214, 726, 951, 397, 267, 940, 895, 350, 688},
            new int[] {3, 2, 29, 6, 19, 13, 56, 26, 0, 5, 66, 14,
            21, 21, 56, 56, 30, 65, 93, 67, 29, 40, 23, 139, 52, 88, 30,
            80, 30, 62, 78, 53, 110, 94, 45, 34, 0, 125, 46, 47, 114, 36,
            56, 47, 53, 10, 114, 6, 34, 5, 112, 21, 47, 95, 64});
        /// <summary>
        /// Workload 31000 over 72 machines, stop time 20, weight 0.3.
        /// </summary>
        private static MachUtilProblem MUP8 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 31000, 72, 20, 0.3,
            new int[] { 347, 363, 419, 957, 409, 1035, 215, 1067, 923, 1107, 239, 1123, 18, 977, 837, 14,
            1110, 868, 1014, 983, 1032, 91, 1029, 820, 279, 1104, 131, 869, 374, 55, 217, 62, 1044, 181, 1127,
            918, 293, 1067, 386, 31, 1134, 1096, 1114, 11, 875, 828, 182, 1121, 227, 78, 291, 1012, 1045, 367,
            60, 1170, 153, 390, 1075, 169, 1036, 301, 814, 375, 75, 326, 1133, 43, 195, 1109, 1185, 937 },
            new int[] {19, 110, 7, 18, 11, 3, 115, 5, 11, 18, 58, 5, 35, 3, 56, 22, 11,
            19, 4, 19, 6, 68, 4, 37, 5, 15, 27, 54, 53, 16, 66, 58, 29, 47, 17, 25, 105,
            5, 59, 16, 11, 16, 13, 4, 47, 24, 59, 11, 98, 18, 73, 20, 2, 78, 43, 10, 79,
            98, 0, 23, 19, 47, 45, 71, 41, 94, 15, 47, 86, 22, 5, 10});
        /// <summary>
        /// Largest instance: workload 36500 over 101 machines, stop time 12, and the lowest weight,
        /// 0.15.
        /// </summary>
        private static MachUtilProblem MUP9 = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 36500, 101, 12, 0.15,
            new int[] { 43, 984, 135, 845, 822, 47, 144, 1078, 1188, 1049, 48, 279, 874, 86, 183, 1043,
            906, 379, 337, 1180, 1041, 145, 890, 960, 842, 958, 858, 1063, 15, 913, 380, 114, 47, 1057, 120, 926,
            235, 21, 85, 298, 866, 952, 966, 904, 429, 953, 292, 271, 29, 109, 1159, 1177, 331, 47, 995, 394,
            76, 1140, 917, 35, 843, 1167, 954, 236, 844, 1040, 965, 881, 33, 76, 887, 1045, 810, 855, 865, 17,
            351, 291, 396, 229, 210, 72, 1189, 813, 1047, 1110, 49, 412, 972, 152, 263, 1004, 245, 91, 360, 389,
            234, 1059, 791, 993, 1159},
            new int[] {18, 18, 16, 46, 10, 45, 42, 15, 12, 1, 53, 75, 49, 70, 84, 25, 30, 29, 56,
            11, 21, 3, 22, 36, 8, 11, 19, 10, 8, 40, 39, 51, 5, 11, 78, 33, 44, 32, 73, 40, 52, 22, 34, 14,
            82, 16, 92, 98, 40, 5, 9, 10, 124, 53, 9, 7, 58, 0, 26, 17, 11, 9, 2, 77, 34, 3, 6, 3, 2, 45,
            35, 30, 40, 29, 35, 27, 102, 86, 139, 101, 26, 21, 11, 37, 8, 1, 2, 56, 22, 70, 67, 24, 3, 5,
            110, 7, 16, 12, 39, 26, 14});

        /// <summary>
        /// Static initializers run in text order, so the nine fields above are built before this
        /// array; moving it above them would fill it with nulls.
        /// </summary>
        public static MachUtilProblem[] Problems = new MachUtilProblem[] { MUP1, MUP2, MUP3, MUP4, MUP5, MUP6, MUP7, MUP8, MUP9 };
    }
}
