/*
 * Holds all player-facing text as static two-row string tables: the first index picks the language
 * and the second picks the message. In every table, row 0 is English and row 1 is Russian, so a
 * lookup such as windowTexts[language, index] switches the whole text set by changing one number.
 * The class chooses no language and formats nothing; it only stores the data in public static
 * fields that any code can read, overwrite element by element, or reassign. C# rectangular arrays
 * require equal row lengths, so any message added to one language must go at the same position in
 * the other, or the file will not compile.
 */
using UnityEngine;

/// <summary>
/// Because the class is static, each table exists once for the whole program and needs no instance,
/// and the field initializers run no later than the first access to a field. Every table has
/// GetLength(0) equal to 2. A language index of 2 or more, or a message index at or past
/// GetLength(1), throws IndexOutOfRangeException; there is no fallback to English. Lookups are
/// purely positional, so inserting an entry in the middle shifts every later index in that row, and
/// both rows must be shifted together.
/// </summary>
public static class LanguageScript
{
    /// <summary>
    /// Window and button captions, 30 per language. The English entries after 26 carry no index
    /// comments, but they hold positions 27, 28 and 29, matching the marked Russian entries.
    /// Several positions repeat the same text: in English, 1 and 13 match, 2 and 14 match, and 5
    /// and 6 hold the same "+20" and "+100" in both rows. Because callers address entries by
    /// position, these duplicates cannot be merged. For example, windowTexts[0, 19] is "Language"
    /// and windowTexts[1, 19] is its Russian counterpart at the same column.
    /// </summary>
    public static string[,] windowTexts =
    {
        {
            // ENGLISCH
            "Award-per-view ads is avaible every half an hour",//0
            "REMOVE BANNER FOREVER",//1
            "+ SKIN FREE!",//2
            "Skins",//3
            "Award-per-view",//4
            "+20", //5
            "+100",//6
            "Banner",//7
            "To continue playing wait ",//8
            "Or do one of the following actions:",//9
            "or",//10
            "or",//11
            "Advertisment (full veiw) ",//12
            "REMOVE BANNER FOREVER",//13
            "+ SKIN FREE!",//14
            "+ REMOVE BANNER FOREVER!",//15
            "Select",//16
            "IN STOCK",//17
            "Settings",//18
            "Language",//19
            "Interface elements size",//20
            "Volume",//21
            "Quest help",//22
            "Agression!",//23
            "Advice: when you fall asleep in the house you regenerate more rest",//24
            "Advertisment (full view)",//25
            "Skipping by advertising is not possible because Internet disabled, or advertising viewing limit on current moment been exhausted",//26
            "Your child finally grew up and was ready to lead an independent life. He thanked you for all the care you had him, and went into his own journey.",
            "\"Mouse Simulator\" Download",
            "\"Ant Trip\" Download"
        },

        {
            // RUSSIA
            "Награда за просмотр рекламы доступна каждые пол часа",//0
            "УБРАТЬ БАННЕР НАВСЕГДА",//1
            "+ СКИН БЕСПЛАТНО!",//2
            "Скины",//3
            "Награда за просмотр",//4
            "+20", //5
            "+100",//6
            "Баннер",//7
            "Для продолжения игры ждите",//8
            "Или выполните одно из следующих действий:",//9
            "или",//10
            "или",//11
            "Реклама (полный просмотр)",//12
            "УБРАТЬ БАННЕР НАВСЕГДА!",//13
            "+ СКИН БЕСЛАТНО!",//14
            "+ УБРАТЬ БАННЕР НАВСЕГДА!",//15
            "Выбрать",//16
            "В НАЛИЧИИ",//17
            "Настройки",//18
            "Язык",//19
            "Размер элементов интерфейса",//20
            "Громкость",//21
            "Помощь по квесту",//22
            "Нападение!",//23
            "Совет: если вы заснете в доме то восстановите больше бодрости",//24
            "Реклама (полный просмотр)",//25
            "Пропуск за рекламу не возможен, потому что, либо нету интернета, либо лимит просмотра рекламы на текущий момент исчерпан",//26
            "Ваш ребенок наконец вырос и стал готов вести самостоятельную жизнь. Он поблагодарил вас за всю заботу что вы ему оказали, и отправился в свое собственное путешествие.",//27
            "\"Симулятор Мыши\" Скачать",//28
            "\"Путешествие Муравья\" Скачать"//29
        }
    };

    /// <summary>
    /// Short status and label strings, 14 per language. Index 11 contains the composite-format item
    /// {0} in both rows, so String.Format(dynamicTexts[0, 11], 5) yields "You have reached Level
    /// 5!" followed by a line break and the health note. Both rows must keep exactly one {0} at
    /// that index; a {1} in only one language would throw FormatException when a single argument is
    /// passed. Index 12 repeats the text of windowTexts index 0 in each language, but the two
    /// tables stay independent and editing one does not change the other.
    /// </summary>
    public static string[,] dynamicTexts =
     {
        {
            // ENGLISCH
             "Eating",//0
             "Drinking",//1
             "Sleeping",//2
             "Home",//3
             "Creating child",//4
             "Dying",//5
             "Mouse",//6
             "Snake",//7
             "Squirrel",//8
             "Wolf",//9
             "Badger",//10
             "You have reached Level {0}!\n(Health and damage increased)",//11
             "Award-per-view ads is avaible every half an hour",//12
             "Digging"//13
        },


        {
            // RUSSIA
             "Ест",//0
             "Пьет",//1
             "Спит",//2
             "Дом",//3
             "Заводит детей",//4
             "Умирает",//5
             "Мышь",//6
             "Змея",//7
             "Белка",//8
             "Волк",//9
             "Барсук",//10
             "Вы достигли {0} Уровня!\n(здоровье и урон увеличены)",//11
             "Награда за просмотр рекламы доступна каждые пол часа",//12
             "Копает"//13
         }
     };

    /// <summary>
    /// Quest titles, 23 per language, running parallel to questDescriptions: column i here and
    /// column i there describe the same quest. For example, index 21 is "Hunting: Badger", and
    /// questDescriptions index 21 opens with that same title. Reordering, inserting or removing a
    /// quest must therefore be done at the same position in both tables and in both language rows.
    /// Otherwise a title would sit beside another quest's description, and a shorter row would stop
    /// the file from compiling.
    /// </summary>
    public static string[,] questNames =
    {
        {
            // ENGLISCH
             "Find Home",//0
             "Build a nest",//1
             "Sleep",//2
             "Hunger",//3
             "Hunting: Squirrel",//4
             "Collect food",//5
             "Family",//6
             "Child I",//7
             "Golden acorn",//8
             "Explore",//9
             "Nest repair",//10
             "Hunting: Mouse",//11
             "Hunting: Snake",//12
             "Collect berries",//13
             "Collect acorns",//14
             "Collect mushrooms",//15
             "Drink water",//16
             "Child II",//17
             "Child III",//18
             "Prepare for winter",//19
             "Get warm",//20
             "Hunting: Badger",//21
             "Ice acorn"//22
        },


        {
            // RUSSIA
             "Найти дупло",//0
             "Соорудить гнездо",//1
             "Поспать",//2
             "Голод",//3
             "Охота: Белка",//4
             "Собрать еды",//5
             "Семья",//6
             "Ребенок I",//7
             "Золотой желудь",//8
             "Исследовать",//9
             "Починка гнезда",//10
             "Охота: Мышь",//11
             "Охота: Змея",//12
             "Собрать ягоды",//13
             "Собрать желуди",//14
             "Собрать грибы",//15
             "Попить воды",//16
             "Ребенок II",//17
             "Ребенок III",//18
             "Подготовка к зиме",//19
             "Согреться",//20
             "Охота: Барсук",//21
             "Ледяной желудь"//22
         }
    };

    /// <summary>
    /// Full quest texts, 23 per language. Each entry opens with the quest title at the same index
    /// in questNames: the English row wraps the title in escaped straight quotes (\"), and the
    /// Russian row uses guillemets, which need no escaping. The acorn totals in indices 8 and 22
    /// (30 golden, 20 ice) are plain text, not format items. They change only by editing these
    /// strings, and both language rows need the same edit to stay consistent.
    /// </summary>
    public static string[,] questDescriptions =
    {
        {
            // ENGLISCH
             "Quest \"Find Home\". Home is the place where you can store food, sleep and support a family. Find a secluded hollow in the tree, and dwell there. In the future, you can have more than one home.",//0
             "Quest \"Build a nest\". If there is a nest, the squirrel is sleeping better. Take the necessary number of branches in the hollow, to build a nest.",//1
             "Quest \"Sleep\". You're tired, it's time to relax a bit. Go home and go to sleep in a cozy nest.",//2
             "Quest \"Hunger\". If you are hungry, then sooner or later you will die! Therefore it is necessary to eat acorns, berries or mushrooms.",//3
             "Quest \"Hunting: Squirrel\" Other squirrels  are planning something against you, it is time to show them who's boss!",//4
             "Quest \"Collect food\". It's time to stock up on food for hard times. Take the required number of nuts, mushrooms or berries in the hollow.",//5
             "Quest \"Family\". Time to create your own family! Future spouse can be found on the branches of trees. Their you can be identified by the presence of icons with a heart over head. Then run up to them and press a special button with an image of the heart.",//6
             "Quest \"Child I\". First, you need to collect the required amount of food in the house. After that, go to the spouse and click on the special button with an image of the heart.",//7
             "Quest \"Golden acorn\". Golden acorns scattered on the most secluded corners of the world. If you find all 30 gold acorns, then you get a gold SKIN FOR FREE!",//8
             "Quest \"Explore\". You have been not in all places of this world. It's time to explore it better. Find a place where you have never been.",//9
             "Quest \"Nest repair\". Nest breaks down over time, so it needs timely repair. Bring required number of branches into the house, to restore it.",//10
             "Quest \"Hunting: Mouse\". These mice ever steal your food, it's time to show them who's boss!",//11
             "Quest \"Hunting: Snake\". Snakes believe that it is their wood and steel too aggressive, it's time to show them who's boss!",//12
             "Quest \"Collect berries\". Berries can be found on the bushes. Take the necessary number of berries in the house.",//13
             "Quest \"Collect acorns\". Acorns can be found on the branches of trees, as well as under the trees. Take the necessary amount of acorns in the house.",//14
             "Quest \"Collect mushrooms\". Mushrooms can be found near the trees, as well as in the grass. Take the necessary number of mushrooms in a house.",//15
             "Quest \"Drink Water\". To quench your thirst you need to find water and get into it, and then press a special button with the image of water.",//16
             "Quest \"Child II\". To the child was able to run around with you, it is necessary to bring up. Icon of a child shows what kind of food he wants. Bring him a certain kind of food, and click on the special button to feed him.",//17
             "Quest \"Child III\" For a child to start an independent life, it is necessary to learn how to survive in this dangerous world. Child Need shown in the icon on it, carry out the necessary number of needs.",//18
             "Quest \"Prepare for winter\" Winter is coming soon! To survive, stock up on food.",//19
             "Quest \"Get warm\". You too long in the cold! It's time to come back into the hollow to keep warm.",//20
             "Quest \"Hunting: Badger\" In the forest are simply too many badgers, it's time to reduce their population in the woods for good. Beware, they are quite strong opponents!",//21
             "Quest \"Ice acorn\". Golden acorns scattered on the most secluded corners of the world. If you find all 20 ice acorns, then you get a SKIN “Siberian Squirrel” FOR FREE!"//22

        },


        {
            // RUSSIA
             "Квест «Найти дупло». Дом это то место, где можно хранить еду, спать и содержать семью. Найдите себе укромное дупло на дереве и поселитесь там. В будущем вы можете иметь более одного дома.",//0
             "Квест «Соорудить гнездо». При наличии гнезда белка высыпается лучше. Отнесите необходимое количество веток в дупло, чтобы соорудить гнездо.",//1
             "Квест «Поспать». Вы устали, пора немного отдохнуть, возвращайтесь и домой и ложитесь спать в уютном гнезде.",//2
             "Квест «Голод». Если вы будете голодать, то рано или поздно вы умрете. Поэтому поешьте как следует, а для этого подойдут желуди, ягоды и даже съедобные грибы!",//3
             "Квест «Охота: Белка». Другие белки что-то замышляют против вас, пора показать им кто здесь хозяин!",//4
             "Квест «Собрать еды». Пора запастись едой на трудные времена. Отнесите необходимое количество орехов, грибов или ягод в дупло.",//5
             "Квест «Семья». Время для создания собственной семьи! Будущую супругу можно найти на ветках деревьев. Их вы сможете определить по наличию иконки с сердцем над головой. Затем подбегите к ним и нажмите специальную кнопку с изображением сердца.",//6
             "Квест «Ребенок I». Вначале нужно собрать необходимое количество еды в дупле. После этого подойти к супруге и нажать на специальную кнопку с изображением сердца.",//7
             "Квест «Золотой желудь». Золотые желуди разбросаны по самым укромным уголкам мира. Если вы найдете все 30 золотых желудей, то вы получите золотой СКИН В ПОДАРОК!",//8
             "Квест «Исследовать». Вы побывали не во всех местах этого мира. Пора исследовать его получше. Найдите место в котором вы никогда не бывали.",//9
             "Квест «Починка гнезда». Гнездо со временем ломается, поэтому ему необходима своевременная починка. Принесите необходимое количество веток в дом, для его восстановления.",//10
             "Квест «Охота: Мышь». Эти мыши вечно крадут ваши запасы, пора показать им кто здесь хозяин!",//11
             "Квест «Охота: Змея». Змеи считают что это их лес и стали слишком агрессивными, пора показать им кто здесь хозяин!",//12
             "Квест «Собрать ягоды». Ягоды можно найти на кустах. Отнесите необходимое количество ягод в дупло.",//13
             "Квест «Собрать желуди». Желуди можно найти на ветках деревьев, а так же под деревьями. Отнесите необходимое количество желудей в дупло.",//14
             "Квест «Собрать грибы». Грибы можно найти возле деревьев, а так же в траве. Отнесите необходимое количество грибов в дупло.",//15
             "Квест «Попить воды». Для того чтобы утолить жажду, необходимо найти воду и залезть в нее, после чего нажать специальную кнопку с изображением капли воды.",//16
             "Квест «Ребенок II». Чтобы ребенок смог бегать с вами, его необходимо выкормить. Иконка над ребенком показывает какую еду он хочет. Принесите ему определенный вид еды и нажмите на специальную кнопку, чтобы его накормить.",//17
             "Квест «Ребенок III». Чтобы ребенок начал самостоятельную жизнь, его необходимо научить выживать в этом опасном мире. Потребность ребенка показывается в иконке над ним, выполните необходимое количество потребностей.",//18
             "Квест «Подготовка к зиме». Скоро зима! Чтобы выжить, запаситесь едой.",//19
             "Квест «Согреться». Вы слишком долго на морозе! Пора возвращаться в дупло, чтобы согреться..",//20
             "Квест «Охота: Барсук». В этом лесу развелось слишком много барсуков, пора уменьшить их популяцию на благо леса. Осторожно, они достаточно сильные противники!",//21
             "Квест «Ледяной желудь». Ледяные желуди разбросаны по самым укромным уголкам мира. Если вы найдете все 20 ледяных желудей, то вы получите СКИН «Сибирская белка» В ПОДАРОК!"//22

         }
    };

    /// <summary>
    /// Gameplay tips, 17 per language. Some entries are split over two literals joined with +,
    /// which the compiler concatenates into a single element. The slash rows between entries are
    /// comments. Elements must therefore be counted by the separating commas, not by source lines:
    /// in English, index 0 is the combined achievements-and-leaderboard text and index 16 is the
    /// winter tip. Removing a + or a comma between two literals either merges two tips or splits
    /// one, and any mismatch in count between the rows stops compilation.
    /// </summary>
    public static string[,] adviceTexts =
    {
        {
            // ENGLISCH
            "The game introduced «Achievements» that you can show off to your friends and also to get the skins as a reward for their completion. " +
            "The game also features «Leaderboard» where you can compete with other players who have the best of the squirrel.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "If you fall asleep or die, then there will be a window with advertising, where you can choose several options: wait, skip advertising for points (+ bonus), viewing ads or remove ads forever.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Food can be stored in the house. The house has a maximum capacity. You can have more than one home, and the total amount of food in all the houses displayed in the menu header. for these points, " +
            "you can skip advertising, as well as buying skins. Also stored food can be eaten.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "From enemies you can hide in a tree, where they can not get you.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Golden acorns scattered on the most secluded corners of the world. If you find all 30 gold acorns, then you get a gold SKIN FOR FREE!",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "If you already have a house, its location can be determined on the special icon appearing when you look in the direction of the house.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Home is the place where you can store food, sleep and support a family. The more houses you have taken the more food you can store, because every house has a maximum capacity.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Always watch your level of satiety, if he had fallen, you will start to die slowly. In order to increase satiety need to eat mushrooms, acorns and berries. In addition, the use of food restores the current level of health.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "You can hunt for a variety of small animals, it will bring you a lot of experience. But beware, this is a risky activity!",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Be careful, and in any case, do not eat toadstools! This will lower your level of health and satiety.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Always pay attention to the sleep indicator.  If you fall asleep in the forest, it will be a short sleep. If you fall asleep in the house it will be a better sleep, " +
            "but if you will construct nest it will be much better sleep!",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "To get help on a quest, click on the special button \"Quest help\" in the window with the description of the quest.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "You can select the language in the settings window, and change the size of the interface. Also there you can adjust the necessary level of graphics, as well as view distance (Caution: this affects the performance).",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "You can climb trees! In order to climb a tree, it is necessary to approach it closely and keep moving.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "With the \"10\" level you get a possibility to start a family. Initially, it will be necessary to find a spouse. And then it will be possible to have a baby.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Wolf - a strong enemy, it is better to avoid the battle with him. But if you can kill him, you will get a special skin \"Cyborg\" for free!",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "In winter, under a pile of snow, you can find a lot of value. This can be food or ice collectible acorns."
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        },


        {
            // RUSSIA
            "В игре введены «Достижения», которыми вы можете похвастаться своим друзьям, а также получить скины в награду за их выполнение. " +
            "В игре также присутствует «Доска почета», где можно посоревноваться с другими игроками кто из вас лучшая белка.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Если вы заснули или умерли, то перед вами возникнет окно с рекламой, в котором можно выбрать несколько вариантов: ожидание, пропуск рекламы за очки (+ бонус), просмотр рекламы или отключение рекламы навсегда.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Хранить еду можно в дупле (в доме). Дом обладает максимальной вместимостью. У вас может быть больше одного дома, а совокупное количество еды во всех домах отображается в заголовке меню, " +
            "за эти очки можно пропускать рекламу, а также покупать скины. Кроме того, хранящуюся еду можно есть, если вам некогда искать ее в лесу.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "От врагов вы можете спрятаться на дереве, там они не смогут вас достать.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Золотые желуди разбросаны по самым укромным уголкам мира. Если вы найдете все 30 золотых желудей, то вы получите золотой СКИН В ПОДАРОК!",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Если у вас уже есть дом, то его местоположение можно определить по специальной иконке возникающий когда вы смотрите в сторону дома.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Дом это то место, где можно хранить еду, спать и содержать семью. Чем больше домов вы заняли тем больше еды вы сможете хранить, потому что каждый дом обладает максимальной вместимостью.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Всегда следите за своим уровнем сытости, если он упал, вы начнете медленно умирать. Для того, чтобы его повысить необходимо питаться грибами, желудями или ягодами. " +
            "Кроме того, употребление пищи восстанавливает текущий уровень здоровья.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Вы можете охотиться на различных небольших животных, это принесет вам много опыта. Но будьте осторожны, это рисковое занятие!",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Будьте осторожны и ни в коем случае не ешьте поганки! Это понизит ваш уровень здоровья и сытости.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Всегда обращайте внимание на показатель сна. Если вы уснете в лесу, то плохо выспитесь. Если вы уснете в дупле без гнезда то выспитесь лучше, но если вы " +
            "соорудите гнездо то выспитесь намного лучше!",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Для того, получить подсказку по квесту, нажмите на специальную кнопку «Помощь по квесту» в окне с описанием квеста.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "В окне настроек можно выбрать язык, а также изменить размер интерфейса. Кроме того там можно настроить необходимый уровень графики, а так же дальность видимости (Осторожно: это влияет на производительность).",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Вы можете забираться по деревьям! Для того чтобы забраться на дерево, необходимо подойти к нему в плотную и продолжать движение.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "С «10» уровня вам будет доступна возможность завести семью. Вначале необходимо будет найти супругу. А затем можно будет завести ребенка.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Волк – грозный противник, у него лучше не стоять на пути. Избегайте столкновений с волком. Но если вы уверены в своих силах и сможете одолеть " +
            "его, то получите специальный скин «Киборг» в подарок!",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Зимой под кучей снега можно найти много ценного. Это может быть еда или ледяные коллекционные желуди."
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        }
    };

    /// <summary>
    /// Skin descriptions, 9 per language, in the same column order in both rows. In most entries,
    /// the text after the asterisk states the skin's effect. Index 7, the plain squirrel, has no
    /// asterisk part. For example, index 0 mentions jump height, index 3 the gold-acorn reward,
    /// index 6 the wolf reward, and index 8 cold resistance. Callers find a description only by its
    /// column, so the order here must match whatever order the store lists skins in.
    /// </summary>
    public static string[,] skinDescriptions =
    {
        {
            // ENGLISCH
            "Always dreamed of becoming a great master of aerobatics? Then the skin for you! This skin can be obtained as a reward for removing advertising. *It increases jump height.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Become an unusual pedigree squirrel! *Experience gained is increased.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Beautiful skin for those who love nature. Become a guardian of the forest! *It Increases the amount of food and the branches in the forest.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "This skin will make you the most expensive squirrel in the world! This skin can be obtained as a reward for collecting all 30 gold acorns. *Increases the number of points gained (nuts).",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Become beautiful pink squirrel and bring happiness and love in the forest! *Animals are no longer aggressive.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Storm is coming… And it's YOU! *Increases running speed.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "You - a formidable warrior, wolves better not stand in your way. This skin can be obtained as a reward for killing a wolf. *Increases the health and damage.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "You most common squirrel in the world.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "This harsh Siberian squirrel too resistant to cold, so it is very well survive the winter. *It increases resistance to cold twice"
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        },


        {
            // RUSSIA
            "Всегда мечтали стать великим мастером пилотажа? Тогда этот скин для вас! Этот скин можно получить в награду за отключение рекламы. *Увеличивает высоту прыжка.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Станьте необычной породистой белкой! *Увеличивает количество получаемого опыта.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Прекрасный скин для тех, кто любит природу. Станьте хранителем леса! *Увеличивает количество еды и веток в лесу. ",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Этот скин сделает вас самой дорогой белкой в мире! Этот скин можно получить в награду за сбор всех 30 золотых желудей. *Увеличивает количество получаемых очков (орехов).",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Станьте прекрасной розовой белкой и принесите счастье и любовь в этот лес! *Животные перестают быть агрессивными. ",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Надвигается буря… И это ВЫ! *Увеличивает скорость бега.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Вы – грозный противник, волкам лучше не стоять у вас на пути. Этот скин можно получить за убийство волка. *Увеличивает здоровье и урон.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Вы самая обычная белка в мире.",
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            "Эта суровая Cибирская белка слишком устойчива к холоду, чтобы погибнуть зимой. *Увеличивает сопротивление холоду в два раза"
            ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        }
    };

}
