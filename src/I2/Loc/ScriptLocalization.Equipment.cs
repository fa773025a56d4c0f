namespace I2.Loc {
    public static partial class ScriptLocalization {
        public static partial class Data_Equipment {
            // Data/Equipment/Equipment_Desc1001
            public static string Equipment_Desc1001 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1001", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1002
            public static string Equipment_Desc1002 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1002", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1003
            public static string Equipment_Desc1003 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1003", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1004
            public static string Equipment_Desc1004 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1004", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1005
            public static string Equipment_Desc1005 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1005", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1006
            public static string Equipment_Desc1006 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1006", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1007
            public static string Equipment_Desc1007 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1007", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1008
            public static string Equipment_Desc1008 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1008", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1009
            public static string Equipment_Desc1009 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1009", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1010
            public static string Equipment_Desc1010 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1010", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1011
            public static string Equipment_Desc1011 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1011", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1012
            public static string Equipment_Desc1012 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1012", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1013
            public static string Equipment_Desc1013 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1013", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1014
            public static string Equipment_Desc1014 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1014", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1015
            public static string Equipment_Desc1015 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1015", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1016
            public static string Equipment_Desc1016 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1016", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1018
            public static string Equipment_Desc1018 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1018", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1019
            public static string Equipment_Desc1019 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1019", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1020
            public static string Equipment_Desc1020 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1020", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1021
            public static string Equipment_Desc1021 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1021", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1022
            public static string Equipment_Desc1022 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1022", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1023
            public static string Equipment_Desc1023 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1023", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1025
            public static string Equipment_Desc1025 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1025", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1026
            public static string Equipment_Desc1026 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1026", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1027
            public static string Equipment_Desc1027 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1027", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1028
            public static string Equipment_Desc1028 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1028", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1029
            public static string Equipment_Desc1029 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1029", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1030
            public static string Equipment_Desc1030 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1030", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1031
            public static string Equipment_Desc1031 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1031", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1032
            public static string Equipment_Desc1032 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1032", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1033
            public static string Equipment_Desc1033 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1033", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1034
            public static string Equipment_Desc1034 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1034", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1035
            public static string Equipment_Desc1035 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1035", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1036
            public static string Equipment_Desc1036 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1036", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1037
            public static string Equipment_Desc1037 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1037", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1038
            public static string Equipment_Desc1038 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1038", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1039
            public static string Equipment_Desc1039 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1039", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1040
            public static string Equipment_Desc1040 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1040", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1041
            public static string Equipment_Desc1041 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1041", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1042
            public static string Equipment_Desc1042 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1042", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1043
            public static string Equipment_Desc1043 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1043", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1044
            public static string Equipment_Desc1044 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1044", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1045
            public static string Equipment_Desc1045 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1045", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1046
            public static string Equipment_Desc1046 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1046", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1047
            public static string Equipment_Desc1047 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1047", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1048
            public static string Equipment_Desc1048 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1048", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1049
            public static string Equipment_Desc1049 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1049", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1502
            public static string Equipment_Desc1502 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1502", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1503
            public static string Equipment_Desc1503 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1503", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1504
            public static string Equipment_Desc1504 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1504", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1505
            public static string Equipment_Desc1505 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1505", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1506
            public static string Equipment_Desc1506 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1506", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1507
            public static string Equipment_Desc1507 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1507", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1509
            public static string Equipment_Desc1509 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1509", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1510
            public static string Equipment_Desc1510 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1510", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1511
            public static string Equipment_Desc1511 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1511", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1512
            public static string Equipment_Desc1512 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1512", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1513
            public static string Equipment_Desc1513 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1513", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1515
            public static string Equipment_Desc1515 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1515", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1516
            public static string Equipment_Desc1516 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1516", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1518
            public static string Equipment_Desc1518 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1518", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1519
            public static string Equipment_Desc1519 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1519", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1521
            public static string Equipment_Desc1521 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1521", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1522
            public static string Equipment_Desc1522 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1522", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1523
            public static string Equipment_Desc1523 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1523", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1524
            public static string Equipment_Desc1524 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1524", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1525
            public static string Equipment_Desc1525 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1525", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1526
            public static string Equipment_Desc1526 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1526", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1527
            public static string Equipment_Desc1527 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1527", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1528
            public static string Equipment_Desc1528 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1528", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1529
            public static string Equipment_Desc1529 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1529", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1530
            public static string Equipment_Desc1530 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1530", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1531
            public static string Equipment_Desc1531 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1531", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1532
            public static string Equipment_Desc1532 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1532", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1533
            public static string Equipment_Desc1533 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1533", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1534
            public static string Equipment_Desc1534 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1534", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1535
            public static string Equipment_Desc1535 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1535", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1536
            public static string Equipment_Desc1536 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1536", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1537
            public static string Equipment_Desc1537 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1537", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1538
            public static string Equipment_Desc1538 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1538", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1539
            public static string Equipment_Desc1539 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1539", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1540
            public static string Equipment_Desc1540 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1540", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1541
            public static string Equipment_Desc1541 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1541", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc1542
            public static string Equipment_Desc1542 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc1542", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2001
            public static string Equipment_Desc2001 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2001", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2002
            public static string Equipment_Desc2002 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2002", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2003
            public static string Equipment_Desc2003 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2003", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2004
            public static string Equipment_Desc2004 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2004", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2501
            public static string Equipment_Desc2501 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2501", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2502
            public static string Equipment_Desc2502 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2502", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2503
            public static string Equipment_Desc2503 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2503", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2504
            public static string Equipment_Desc2504 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2504", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2505
            public static string Equipment_Desc2505 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2505", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2506
            public static string Equipment_Desc2506 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2506", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2507
            public static string Equipment_Desc2507 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2507", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2508
            public static string Equipment_Desc2508 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2508", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc2509
            public static string Equipment_Desc2509 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc2509", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Desc500
            public static string Equipment_Desc500 => ScriptLocalization.Get ("Data/Equipment/Equipment_Desc500", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1001
            public static string Equipment_Name1001 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1001", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1002
            public static string Equipment_Name1002 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1002", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1003
            public static string Equipment_Name1003 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1003", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1004
            public static string Equipment_Name1004 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1004", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1005
            public static string Equipment_Name1005 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1005", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1006
            public static string Equipment_Name1006 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1006", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1007
            public static string Equipment_Name1007 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1007", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1008
            public static string Equipment_Name1008 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1008", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1009
            public static string Equipment_Name1009 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1009", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1010
            public static string Equipment_Name1010 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1010", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1011
            public static string Equipment_Name1011 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1011", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1012
            public static string Equipment_Name1012 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1012", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1013
            public static string Equipment_Name1013 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1013", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1014
            public static string Equipment_Name1014 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1014", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1015
            public static string Equipment_Name1015 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1015", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1016
            public static string Equipment_Name1016 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1016", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1018
            public static string Equipment_Name1018 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1018", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1019
            public static string Equipment_Name1019 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1019", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1020
            public static string Equipment_Name1020 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1020", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1021
            public static string Equipment_Name1021 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1021", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1022
            public static string Equipment_Name1022 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1022", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1023
            public static string Equipment_Name1023 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1023", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1025
            public static string Equipment_Name1025 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1025", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1026
            public static string Equipment_Name1026 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1026", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1027
            public static string Equipment_Name1027 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1027", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1028
            public static string Equipment_Name1028 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1028", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1029
            public static string Equipment_Name1029 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1029", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1030
            public static string Equipment_Name1030 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1030", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1031
            public static string Equipment_Name1031 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1031", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1032
            public static string Equipment_Name1032 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1032", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1033
            public static string Equipment_Name1033 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1033", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1034
            public static string Equipment_Name1034 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1034", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1035
            public static string Equipment_Name1035 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1035", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1036
            public static string Equipment_Name1036 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1036", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1037
            public static string Equipment_Name1037 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1037", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1038
            public static string Equipment_Name1038 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1038", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1039
            public static string Equipment_Name1039 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1039", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1040
            public static string Equipment_Name1040 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1040", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1041
            public static string Equipment_Name1041 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1041", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1042
            public static string Equipment_Name1042 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1042", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1043
            public static string Equipment_Name1043 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1043", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1044
            public static string Equipment_Name1044 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1044", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1045
            public static string Equipment_Name1045 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1045", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1046
            public static string Equipment_Name1046 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1046", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1047
            public static string Equipment_Name1047 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1047", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1048
            public static string Equipment_Name1048 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1048", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1049
            public static string Equipment_Name1049 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1049", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1502
            public static string Equipment_Name1502 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1502", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1503
            public static string Equipment_Name1503 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1503", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1504
            public static string Equipment_Name1504 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1504", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1505
            public static string Equipment_Name1505 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1505", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1506
            public static string Equipment_Name1506 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1506", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1507
            public static string Equipment_Name1507 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1507", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1509
            public static string Equipment_Name1509 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1509", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1510
            public static string Equipment_Name1510 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1510", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1511
            public static string Equipment_Name1511 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1511", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1512
            public static string Equipment_Name1512 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1512", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1513
            public static string Equipment_Name1513 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1513", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1515
            public static string Equipment_Name1515 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1515", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1516
            public static string Equipment_Name1516 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1516", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1518
            public static string Equipment_Name1518 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1518", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1519
            public static string Equipment_Name1519 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1519", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1521
            public static string Equipment_Name1521 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1521", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1522
            public static string Equipment_Name1522 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1522", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1523
            public static string Equipment_Name1523 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1523", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1524
            public static string Equipment_Name1524 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1524", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1525
            public static string Equipment_Name1525 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1525", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1526
            public static string Equipment_Name1526 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1526", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1527
            public static string Equipment_Name1527 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1527", true, 0, true, false, null, null);
            // Data/Equipment/Equipment_Name1528
            public static string Equipment_Name1528 => ScriptLocalization.Get ("Data/Equipment/Equipment_Name1528", true, 0, true, false, null, null);
        }
    }
}
