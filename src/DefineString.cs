/// <summary>
/// Every member but URL_SERVER is a const, so values are copied into each calling assembly at compile
/// time. URL_SERVER is read at start from the environment variable GAME_SERVER_URL.
/// </summary>
public class DefineString
{
    // ID , Lang
    public const string DEFAULT_ID = "RSTest";											// USN값
    public const string LANGUAGE = "CHI";												// 언어

	public const string ERROR_MSG1 = "通信故障。请重启游戏。";
    public const string ERROR_MSG2 = "发生错误。请重启游戏。";
    public const string PRESENT_MSG = "礼品抽奖所需的活跃度不足。";												// 더이상 활동력으로 선물 받을 수 없습니다.
    public const string PRESENT_MSG2 = "正在进行礼品抽奖";
    /// <summary>
    /// {0} is the garnet cost and {1} the cube amount. Both are substituted by string.Format, so a
    /// literal brace in this text would have to be doubled.
    /// </summary>
    public const string GARNET_CUBE = "用{0}石榴石购买{1}个魔方吗？";															// 石榴石 %d 개로 큐브 %d배 구매 하시강?
    public const string GARNET_GOLD = "用{0}石榴石购买{1}金币吗？";															// 石榴石 %d 개로 금화 %d 구매 하시강?
    public const string REFRESH_MSG = "要以2个石榴石立即更新机甲库目录吗？";												// 石榴石 2개 소모하여 銘鐵庫 카탈로그를 바로 갱신 하시겠어요?
    public const string GARNET_GAMBLE_MSG = "以10个石榴石开始进行特殊选取。\n继续进行吗？";									// 石榴石 10개를 소모하여 특수 뽑기를 시작합니다.\n진행 하시겠어요?
    public const string GARNET_NORMAL_MSG = "以2000金币开始进行 普通选取。\n继续进行吗？";									// 金貨 2000개를 소모하여 노멀 뽑기를 시작합니다.\n진행 하시겠어요?
    /// <summary>
    /// {0} is the robot name. Two "\n" in a row leave a blank line before the question.
    /// </summary>
    public const string ROBOT_BUY_MSG = "以石榴石购买{0}机器人。\n\n确定购买吗";													// 石榴石 소모하여 %d 로봇을 구매하시겠어요?
	/// <summary>
	/// {0} is the gold price; string.Format fills it at display time.
	/// </summary>
	public const string ITEM_BUY_MSG = "要购买道具吗？\n\n(购买道具价格：{0}金币)";					//아이템을 구매하시겠어요?\n\n금화소모(%d 금화)

	/// <summary>
	/// {0} is the garnet price. BUY_MSG2 is the same wording with gold, so both texts should change
	/// together.
	/// </summary>
	public const string BUY_MSG1 = "进行购买。\n确定购买吗？\n\n(购买价格：{0}石榴石)";
	public const string BUY_MSG2 = "进行购买。\n确定购买吗？\n\n(购买价格：{0}金币)";
    
	public const string BUYING_CARD_MSG = "正在购买卡。";														// 카드를 구매하고 있습니다.
    public const string BUY_SUCCESS_MSG = "购买完成。";													// 구매 완료
    /// <summary>
    /// Has no subject of its own; the duplicated value is expected to be prefixed to this text.
    /// </summary>
    public const string OVERLAP_KEY_MSG = "是重复购买秘钥。";													// 은(는) 키값이 중복입니다.
    public const string ALREADY_BUY_EQUIP = "已购买过的装备。";
    public const string SHORTAGE_GARNET = "石榴石不足。充值石榴石吗？";											// 石榴石이 부족합니다. 石榴石을 충전하시겠어요?
    public const string SHORTAGE_CUBE = "魔方不足。";															// 큐브 갯수가 부족합니다.
    public const string SHORTAGE_WITH_FRIEND = "玩友的时间不足。";										// 프렌드로 플레이시간이 부족합니다.
    public const string SHORTAGE_GOLD = "金币不足。充值金币吗？";											// 金貨이 부족합니다. 金貨을 충전하시겠어요?
    public const string MOVE_COMMAND = "为购买机器人要向基地移动吗？";								// 로봇 구매를 위해서 기지로 이동 하시겠어요?
    
    // 一般游戏胜利弹窗
    public const string REULT_TITLE = "挑战结果";																// 도전 결과
	public const string RESULT_TOTAL_SCORE = "最终得分";														// 최종 점수
	public const string RESULT_WEEK_BEST_SCORE = "周最高分";												// 주간 최고 점수
	public const string RESULT_SCORE = "一般得分";																// 일반 점수
	public const string RESULT_MAX_COMBO = "最大 combo";														// 최대 컴보
	public const string RESULT_DISTANCE = "前进距离";															// 전진 거리
	public const string RESULT_EXP = "获得经验值";																// 획득 경험치
	public const string RESULT_GOLD = "获得金币";																// 획득 골드
	public const string RESULT_BEST = "最高";																	// 최고

    // Battle GaneUI  BatRefresh 함수에서 사용
	public const string BAR_INVITE = "邀请";												// 초대
	public const string CURRENT_SCORE = "目前得分";										// 현재 점수
	public const string TARGET_SCORE = "目标得分";											// 목표 점수
	public const string STAGE = "阶段";															// 스테이지
	public const string DISTANCE = "距离";														// 거리
	public const string BOSS_CLEAR = "击败 Boss";													// 보스 클리어
	public const string FEVER_CLEAR = "清除 fever";													// 피버 클리어

	// LobbyUI
	public const string BUTTON_NAME_LOBBY = "大厅";												// 로비
    public const string BUTTON_NAME_RETRY = "重新挑战";											// 재도전

	// Character Set 에서 사용되어지는 Word
	public const string TRAP_DESTROY = "摧毁陷阱";												// 트랩 타격
	/// <summary>
	/// The percentages and counts here are fixed text, not format placeholders. Changing an in-game
	/// value does not update this wording.
	/// </summary>
	public const string HEALTH_UP1 = "体力恢复 30%";													// %d %%  체력 회복
	public const string CRITICAL_UP1 = "致命打击上升 5%";												// 크리티컬 %d %% 상승
    public const string ATTACK_UP1 = "攻击力上升 10%";													// 공격력 %d %% 상승
    public const string BOSS_UP1 = "boss 战 攻击力上升 20%";											// 보스전 공격력 %d %% 상승
	public const string PET_MAGNETIC = "宠物 专用磁石";													// 펫 전용 자석
	public const string ADD_BULLET1 = "增加5发子弹";													// 탄알 %d 개 증가
	public const string CHO_SPEED = "超音速启动";	    												// 초음속 부스터
	public const string ROBOT_NO_FALL = "防止机器人坠落";												// 로봇 낙하 방지
	public const string ROBOT_RESURRECTION = "机器人复活";												// 로봇 부활

	// Character upgrade Set 에서 사용되어지는 Word
	public const string LEVEL_LIMIT = "级别限制 : ";												// 레벨 제한 
	/// <summary>
	/// Starts without a subject; the equipment name is prefixed by the caller.
	/// </summary>
	public const string MAX_LEVEL_MSG = "是最高级别装备。";															// 은/는 최고 레벨 장비입니다.
	/// <summary>
	/// The leading space separates a prefixed part name. The text ends with "Lv." so the target
	/// level number is appended right after it.
	/// </summary>
	public const string START_UPGRADE_MSG = " 要进行强化吗？\n\n强化级别 : Lv.";										// 레벨업 하시겠어요? \n\n업그레이드 레벨 : 레벨
	/// <summary>
	/// Ends in ": " for an appended cost, followed by UPGRADE_GOLD as the unit.
	/// </summary>
	public const string UPGRADE_PAY = "强化费用 : ";															// 업그레이드 비용 :
	public const string UPGRADE_GOLD = "金币";																// 골드

	//Robot Set 에서 사용되어지는 Word
	public const string ROBOT_LOADING = "机器人正在加载";												// 로봇 로딩중입니다.
	public const string SELECT_UNIT = "机器人设置";														// 로봇 설정

	//UISettingPopup 에서 사용되어지는 Word
	public const string BLOCK_PUSH_QUESTION = "解除机甲酷跑推送通知吗？";

   //OkCancelPopup 에서 사용되어지는 Word
	public const string APPLICATION_QUIT_QUESTION = "终止机甲酷跑吗？";												// 어플리케이션을 종료하시겠습니까?

    //PaymentsBenefitPopup 에서 사용되어지는 Word
	public const string GARNET_PURCHASE_INFORMATION = "要以{1}元购买{0}石榴石吗？";
    public const string PAYMENTS_BENEFIT_INFORMATION = "\n\n(结算优惠待遇：赠送邮寄奖励石榴石)";	// \n\n(결제 할인 혜택 : 우편함 보상으로 石榴石)
	public const string GARNET_PURCHASE_COMPLETE_INFOMATION = "已完成石榴石购买。";						// 石榴石 구매가 완료 되었습니다.
	public const string PAYMENTS_BENEFIT_COMPLETE_INFOMATION = "在邮件箱确认奖励石榴石！";				// 우편함에서 石榴石를\n확인 해보세요!

	// 红包推荐
	public const string FREE_CHARGE = "免费充值";																	//무료충전
	public const string GUEST_PLAY  = "玩家登录";
	// 손님  인증
	public const string GUEST_POPUP  = "玩家登录时 删除游戏，终端变更，退出 或\n在30日内没有再次登录时数据有可能被删除。\n同意向导并继续吗？";	//게스트 이므로 게임 삭제, 단말기 변경, 로그아웃 또는 30일동안 계정에 재접속시 자료가 삭제 할 수 있습니다.\n이용약관에 동의하시고 계속 하시겠어요?
	//변신 랭킹
	public const string CHANG_RANK = "排名逆转";																//逆変身 배너

	//획득 당첨 획득 후보 부품 전부
	public const string ALREDY_HAVE_GACHA 		=	"[当选所持部件/不可强化]\n\n- 当选部件: {0} -\n T^T 所持部件已是最高级别。";	// 최고 레벨의 부품입니다.
	public const string ALREDY_HAVE_GACHA_GARNET = "\n(以邮寄方式派发了特殊选取安慰金！)";											// 특수 뽑기 위로금으로 우편함을 통해 지급되었습니다!

	/// <summary>
	/// {0} is the friend's name. The reward amounts are fixed text.
	/// </summary>
	public const string FRIEND_INVITE_NOTIFICATION = "给{0}发送kakaotalk\n邀请信息吗？\n(邀请礼品：1个魔方/100金币/20AP)";		// %s !에 \n Kakaotalk !! \n (컬렉션 선물: 1개의 큐브 / 100 골드 / 20AP)
	public const string PRESENT_CUBE_QUESTION = "给{0}魔方礼品吗？\n(信息通过kakaotalk发送给对方。)";				// %s 님에게 큐브를 선물하시겠어요? \n(Kakaotalk 보내신 선물을 전송).
	public const string PESTER_CUBE_QUESTION = "向{0}发送魔方邀请吗？\n(邀请内容通过kakaotalk发送给对方。)";			// %s 님에게 큐브를 요청하시겠어요? \n(Kakaotalk로 보낸 상대 요청 메시지)
	public const string THANKS_FOR_TAG_MESSAGE = "通过kakaotalk向{0}\n发送感谢信息吗？\n(获得10AP)";				// Kakaotalk로 상대 아마\n감사의 메시지를 보내시겠어요? \n(10AP획득).
	public const string SEND_IMPRESSING_QUESTION = "通过kakaotalk向{0}\n炫耀这次战果吗？\n(获得5AP)";			// Kakaotalk로 상대 아마\n이번 타격기록의 우월을 함께 공유하시겠어요? \n(5AP획득)
	public const string DONATIONS_CUBE_QUESTION = "通过kakaotalk向{0}\n邀请魔方吗？";					// Kakaotalk로 상대 아마\n큐브를 기부하시겠어요?
    
	public const string LOG_OUT_QUESTION = "要从机甲酷跑退出吗？";												// 로보 스매시에서 로그아웃 하시겠어요?
	public const string UNREGIST_ALRAM = "[!!同意退出游戏]\n退出游戏的同时所有数据，结算商品，\n购买信息等数据会被删除，退出后无法复原。\n同意向导后确定退出吗？";
	public const string BLOCK_MESSAGE_QUESTION = "拒收kakaotalk信息，\n无法接收机甲酷跑邮寄信息。\n确定拒绝收信吗？";
	public const string DONT_BLOCK_OFF_NOTIFICATION = "首先要在kakaotalk允许收信设置。";
	/// <summary>
	/// {0} is the stage or rank value inserted by string.Format.
	/// </summary>
	public const string CHANGE_RANK_CONTENTS = "{0}阶段周排名上升。";
	public const string SEND_ERROR = "对方已拒绝接收信息。";
	/// <summary>
	/// The daily limit of 30 is fixed text and is not read from any constant here.
	/// </summary>
	public const string MAX_COUNT_DAY_INVITE_MSG = "已超过1天邀请数。1天可邀请30次。";
	public const string LOG_OUT_COMPLETE = "完成退出。";																// 로보 스매시에서 로그아웃 하셨습니다.
	public const string UNREGIST_COMPLETE = "完成退出游戏。";
	public const string DATA_DOWNLOAD = "机甲酷跑数据加载中。\n不在WiFi环境的情况下会产生流量费。";						// 로보 스매시 데이터를 로딩 중입니다.\nWIFI 환경이 아닐 시 통신 요금이 부과될 수 있습니다.
	public const string COMMUNICATION = "正在连接地区防卫司令部。";
    public const string UPDATE_MSG = "不是最新版本。\n请在升级后继续进行。";													// 최신버전이 아닙니다. 업데이트후 이용해주세요.
	public const string REVIEW_EVENT_QUESTION = "机甲酷跑体验的开心吗？\n在应用机甲库写下评论，\n获取石榴石礼品吧。";
	public const string REVIEW_EVENT_SUCCESS = "谢谢参与评论活动。\n在邮件箱中确认礼品吧。";
	public const string REVIEW_EVENT_ERROR = "已经参与过评论活动。\n请参与其他活动。";													// 리뷰를 이미 남기셨습니다.\n다른 참여 이벤트에 참여 해보세요.
	/// <summary>
	/// {0} and {1} are the maintenance start and end times, in that order.
	/// </summary>
	public const string SERVER_MAINTENANCE = "正在维护服务器。\n请在维护完成后开始游戏。\n(维护时间：{0}~{1})\n\n!!详细内容请参考公告。\n点击确认键结束游戏。";
	public const string LEVELUP_CUBE_CHARGE_MESSAGE = "恭喜您！\n达成升级目标\n给您充值了魔方的最大值。";
    public const string SCORE_CUBE_CHARGE_MESSAGE = "恭喜您！ \n更新了最高分 \n给您充值了魔方的最大值。";
    public const string NO_LIST_FRINED = "没有可邀请的朋友。";													// 초대 할 수 있는 친구가 없습니다.
	public const string WRONG_USER = "玩家信息错误。";																//잘못된 회원정보
    /// <summary>
    /// The 31-day wait is fixed text.
    /// </summary>
    public const string EXCEED_INVITE_CHAT_LIMIT_MSG = "已邀请过的朋友。 \n31日以后可以重新发送邀请信息。";

    // 튜토리얼 말풍선

    public const string LOBBYTUTO_1 = "欢迎来到地区防卫司令部。  \n我是新要员训练官 奥菲雷德 雷亚。";  
    public const string LOBBYTUTO_2 = "现在起为了投入到实战中 \n要进入模拟战斗。";                 
    public const string LOBBYTUTO_3 = "初次会有些紧张， \n不要慌张随着指令 \n给与外界机器人致命打击~结束！";             
    public const string LOBBYTUTO_4 = "怎么样？很容易吧。 \n现在开始请跟我来！";                
    public const string LOBBYTUTO_5 = "首先点击 [游戏开始]。";                             
    public const string GSTUTO_1 = "战斗开始之前在这里 \n可以准备必要的物品！";              
    public const string GSTUTO_2 = "现在准备好进入模拟战斗了吗？ \n点击 [进入]！";              

    public const string TUTO_1 = "连接模拟战斗成功了！";           
    public const string TUTO_2 = "现在开始要跟实战一样 \n与外界机器人展开激烈的战斗。";            
    public const string TUTO_3 = "初次也不用担心。 \n有我在呢。^^";            
    public const string TUTO_4 = "准备完毕， \n现在开始好吗？";             
    public const string TUTO_5 = "这是敌人的陷阱啊。 \n在这种陷阱使用 [跳跃]。";            
    public const string TUTO_6 = "很好！使用陷阱破坏武器 \n也可以破坏陷阱！";               
    public const string TUTO_7 = "很高的地形啊。\n 首先像刚才使用 [跳跃]。";              
    public const string TUTO_8 = "现在吗！  \n再次[跳跃]！";                 
    public const string TUTO_9 = "这就是2段助推式跳跃。 \n在高地形也OK！";              
    public const string TUTO_10 = "呀！我们的敌人，外界机器人 \n用 [剑] 击溃外界机器人。";              
    public const string TUTO_11 = "非常好！就这样连续击溃敌人 \n会积攒combo。";               
    public const string TUTO_12 = "每10个combo可使用1次特殊攻击！ \n实战中非常有用。";             
    public const string TUTO_13 = "这次的敌人看起来更强大。 \n用攻击力更高的 [枪]！";             
    public const string TUTO_14 = "非常好！ \n用枪攻击时要注意装弹手。";             
    public const string TUTO_15 = "呵！敌人太多了。 \n这时用 [超音速突破] !!!";              
    public const string TUTO_16 = "类似刚才助推器要在[开始游戏]时 \n提前购买，装备后方可使用。";             
    public const string TUTO_17 = "警告！警告！警告！ \n外界机器人的boss出现了。";                 
    public const string TUTO_18 = "危险！ \nboss攻击时用[跳跃]躲避！";              
    public const string TUTO_19 = "现在用[枪] \n攻击远处的boss！";                
    public const string TUTO_20 = "boss靠近了！ \n随时有可能攻击请小心。";                 
    public const string TUTO_21 = "这样下去会使机器人破坏！ \n召唤朋友脱离危机吧！";               
    public const string TUTO_22 = "召唤了最高级机器人。 \n到现在的经历都记得吧？ \n动员所有手段击溃boss。";               
    public const string TUTO_23 = "非常好！！！连boss也一次通过。 \n看起来不像新要员啊。。。";               
    public const string TUTO_24 = "刚才训练成绩已统计。 \n啊？TOP3？不可思议！！";              
    public const string TUTO_25 = "那不用继续训练啦！ \n直接进入实战！GO GO！ \n祝你好运!!";             

    // 캐릭터 설명
    public const string ELIAS_INFO = "均衡型 \n2段助推跳跃";							// 에리아스 정보
    public const string VARNS_INFO = "力量型 \n3段滑翔助推";						// 바르는스 정보
    public const string REIRA_INFO = "敏捷型 \n3段助推跳跃";						// 리라 정보
    public const string NOVA_INFO = "力量均衡型 \n3段助推疾跑";						// 노바 정보

    // 로봇 게임 파츠 설정
    public const string PARTS_HEAD = "头";										// 머리 설정
    public const string PARTS_ARMS 		= "臂";									// 팔 설정
	public const string PARTS_PILOT		= "机师";
	public const string PARTS_BODY 		= "身体";									// 몸통 설정
    public const string PARTS_MAIN_WEAPON = "主武器";									// 주무기 설정
    public const string PARTS_SUB_WEAPON = "辅助武器";									// 보조무기 설정
    public const string PARTS_LEGS 		= "腿";									// 다리 설정
    public const string PARTS_PET = "宠物";									// 펫 설정
	public const string PARTS_REFRESH	= "初始化";
    public const string PARTS_ROTATE = "机器人回转";									// 로봇 회전
    public const string PARTS_LOBBY = "大厅";										// 로비 	
    public const string PARTS_PARTS_DIC = "部件图鉴";								// 파츠 도감
    public const string PARTS_ROBOT_SET = "机器人设置";							// 로보소드 설정
    public const string PARTS_UPGRADE = "强化";							// 업그레이드
    public const string PARTS_EQUIPMENT = "装备";							// 장착
    public const string PARTS_ONLY_MARKET = "机甲库专用部件";							// 상점 전용 파츠
    public const string PARTS_EQUIP = "正在安装";								// 장착 중
	public const string PARTS_SELECT_PARTS = "部件选择";							// 파츠 선택
	public const string PARTS_BUY = "购买";								// 구매

    // 캐릭터 이름
    public const string NOVA_NAME = "诺瓦";				// 노바 이름
    public const string ELIAS_NAME = "埃利亚斯";								// 에리아스 이름
    public const string VARNS_NAME = "万斯";								// 바르는스 이름
    public const string LEIRA_NAME = "雷拉";								// 리라 이름

    // 공통
    public const string COMMON = "公用";											// 공통           
    /// <summary>
    /// DAY and TIME end in " :" so a number can be appended after each label.
    /// </summary>
    public const string THE_REST_TIME = "剩余时间 ";									// 남은 시간
	public const string DAY = "日 :";										// 일
    public const string TIME = "时间 :";										// 시간

    // 우편 수신관련
    public const string MAIL_GET_ALL = "全部接收";							// 모두 받기
	public const string MAIL_LOBBY = "大厅";									// 로비
	public const string MAIL_CLOSE = "关闭";											// 닫기
    public const string MAIL_EMPTY = "没有收到的邮件.";							// 받지않은 우편
    public const string MAIL_CONTENT = "收到邮件后可保管最多7日，50封。";				// 받은뒤 최대 7일 50통 보관이 가능합니다.
    public const string MAIL_FROM = "发件人";									// 보낸인
    public const string MAIL_GET = "接收";										// 받기
    public const string MAIL_ADD = "附加";											// 추가
    public const string MAIL_7DAY = "7日";										// 7일

	// 게임 시작 시  이용
    public const string START_LOBBY = "大厅";									    // 로비
    public const string START_GAME = "进入";										// 입장
    public const string START_ITEMBUY = "购买道具";								// 아이템 구매
    public const string START_BUY = "购买";										    // 구매
    public const string START_BOOST = "助推";										// 부스터
    public const string START_NORMAL = "普通";									// 노멀
	public const string START_TAG = "挑选朋友";											// 프렌드 선택
    public const string START_SETTING_ROBOT = "机器人设置";							// 로봇 설정
    public const string START_SELECT = "选择基本机器人";								// 기본 로봇 선택
    public const string START_RELAY = "接力机器人";								// 릴레이 로봇

    // Shop 공통
    public const string SHOP_HIGH = "高级部件";									// 고급 파츠
    public const string SHOP_NORMAL 	= "普通部件";								// 일반 파츠
    public const string SHOP_REFRESH	= "更新目录";								// 카탈로그 갱신
    public const string SHOP_SPECIAL = "特殊选取";									// 특별뽑기
    public const string SHOP_NORMALGAMBLE = "普通选取";
    public const string SHOP_OK = "确认";										// 확인
    public const string SHOP_SPECIALCON = "高级部件中选取1个";				// 고급부품 \n중에서\n1개 뽑힘! 
    public const string SHOP_NORMALCON = "所有部件中选取1个";					// 전체 부품 \n중에서\n1개 뽑힘!
    public const string SHOP_PARTSDIC = "部件图鉴";						// 부품도감
    public const string SHOP_SETTING = "机器人设置";								// 로봇설정

    //설 정
    public const string SETTING_TITLE = "使用者设置";									// 사 용 자  설 정
    public const string SETTING_MUSIC = "背景音乐";									// 배경음악
    public const string SETTING_SOUND = "效果音";									// 효 과 음
    public const string SETTING_VIBE = "震动效果";									// 진동효과
    public const string SETTING_PUSH = "推送通知";									// 푸시알림
    public const string SETTING_HIT = "打击效果";									// 타 격 감
    public const string SETTING_VERSION = "游戏版本";									// 게임버전
	public const string SETTING_KAKAO = "kakao会员号";									// 카카오 회원번호
    public const string SETTING_OUT = "永久退出游戏";									// 서비스 영구탈퇴
    public const string SETTING_LOGOUT = "退出";									// 로그 아웃
    public const string SETTING_RECORD = "我的记录";									// 내 기 록
    public const string SETTING_CENTER = "客服中心";									// 고 객 센 터
    public const string SETTING_COMMUNITY = "社区";									// 커 뮤 니 티
    public const string SETTING_TUTOR = "使用向导";									// 사 용 법
    public const string SETTING_PROL = "序言";									// 프롤로그
    public const string SETTING_COUPON = "优惠券登录";												// 쿠폰 등록
    public const string SETTING_LOBBY = "大厅";								// 대 기 실
    public const string SETTING_PUSHPLANE = "通知栏";								// 푸쉬 알람
    public const string SETTING_CLOSE = "关闭";									// 닫 기

    // UIFriendInviteWindow
    public const string INVITE_CLOSE = "关闭";											// 닫기
    public const string INVITE_CONTENT = "邀请朋友并获取多样的奖励吧。";					// 친구를 초대하고 다양한 보상을 받아가시죠!
    public const string INVITE_LOBBY = "大厅";											// 로비

	// 초대 성공 메시지    |
	public const string INVITE_INFO = "目前邀请{0}名";									//현재 친구 %명 초대


	/// <summary>
	/// The five INVITE_PRESENT_TYPE texts pair by position with INVITE_PEOPLE1–5 and
	/// INVITE_REWORD1–5: 5, 10, 20, 30 and 40 friends.
	/// </summary>
	public const string INVITE_PRESENT_TYPE1 = "祝贺邀请成功5名朋友! \n在持有金币中确认活动礼品。";
	
	
	public const string INVITE_PRESENT_TYPE2 = "祝贺邀请成功10名朋友! \n在持有石榴石中确认活动礼品。";

	
	
	public const string INVITE_PRESENT_TYPE3 = "祝贺邀请成功20名朋友! \n在持有金币中确认活动礼品。";

	
	
	public const string INVITE_PRESENT_TYPE4 = "祝贺邀请成功30名朋友! \n在持有石榴石中确认活动礼品。";

	
	
	/// <summary>
	/// Unlike the other four, this text contains Korean after the first line and will show as is.
	/// </summary>
	public const string INVITE_PRESENT_TYPE5 = "祝贺邀请成功40名朋友! \n파츠설정>펫에서 초대 이벤트 선물을 확인해 보세요.";						// 또 다른 이벤트 보상으로 40명 초대를 축하드립니다! \n파츠설정 > 펫 에서  초대 이벤트 선물을 확인해 보세요.


    // 초대 인원     |
    public const string INVITE_PEOPLE1 = "5名";											// 5명
    public const string INVITE_PEOPLE2 = "10名";										// 10명
    public const string INVITE_PEOPLE3 = "20名";										// 20명
    public const string INVITE_PEOPLE4 = "30名";										// 30명
    public const string INVITE_PEOPLE5 = "40名";										// 40명

    // 초대 이벤트    |
    public const string INVITE_REWORD = "邀请朋友奖励";								// 친구초대 이벤트
    /// <summary>
    /// The reward amounts carry no currency word. The matching icon decides whether the amount
    /// means gold or garnet.
    /// </summary>
    public const string INVITE_REWORD1 = "接收5,000";
    public const string INVITE_REWORD2 = "接收10";
    public const string INVITE_REWORD3 = "接收10,000";
    public const string INVITE_REWORD4 = "接收30";
    public const string INVITE_REWORD5 = "ROBO盒\n接收";           						// ROBO BOX 수령

	/// <summary>
	/// {0} is the value and {1} a trailing part. Calls must supply two arguments, or string.Format
	/// throws FormatException.
	/// </summary>
	public const string HEALTH = "体力 :  {0} {1}";													// 체력
	public const string ATTACK = "攻击力 :  {0} {1}";													// 공격력
	public const string AGILLITY = "敏捷 : {0} {1}";													// 민첩
	public const string ATK_SPEED = "攻击速度 : {0} {1}";																// 공격속도
	public const string CRITICAL = "致命打击 : {0} {1}";																// 치명타
    public const string BONUS_GOLD = "奖励金币 : {0} {1}";															// 보상 금화
    public const string BONUS_SCORE = "奖励分数 : {0} {1}";															// 보상 점수
    /// <summary>
    /// The rank texts take two arguments, like the stat lines above.
    /// </summary>
    public const string FIRST_RANK = "第一名: {0} {1}";														// 1등
    public const string SECOND_RANK = "第二名 : {0} {1}";														// 2등
    public const string THIRD_RANK = "第三名 : {0} {1}";														// 3등

    public const string WEEK_BEST_SCORE = "周最高分";										// 주간 최고점수
	public const string WEEEK_RANK = "周累计排名";														// 주간 누적 랭킹
	public const string MY_PROFILE = "{0} 简介";														// %s 님의 프로필
    public const string TODAY_EXIT = "今天不再提示";											// 오늘하루 보지 않기	
	public const string TODAY_WIN = "可当选礼品";														// 오늘의 당첨 선물
    public const string ACTIVE_POINT = "活跃度";									// 활동력
	
	
	
    // 로봇 정보
	public const string ROBOT_HEALTH = "体力 : ";															// 체력
	public const string ROBOT_AGILLITY = "敏捷 : ";														// 민첩성
	public const string ROBOT_ATTACK = "攻击力 : ";														// 공격력
	public const string ROBOT_ATTACK_SPEED = "攻击速度 : ";														// 공격속도
	public const string ROBOT_CRITICAL = "致命打击 : ";														// 치명타
	public const string ROBOT_BONUS_GOLD = "奖励金币 : ";													// 보상 	금화
	public const string ROBOT_BONUS_SCORE = "奖励分数 : ";													// 보상 	점수
    public const string ROBOT_SHOW_SPECIAL = "查看特殊能力";									// 특수능력치 보기

	// RobotInfoPopup 로봇정보팝업 관련
    public const string ROBOT_MARKET = "机甲库";												// 상점
    public const string ROBOT_LOBBY = "大厅";												// 로비
    public const string ROBOT_BUY = "购买机器人";								// 로봇 구입
    public const string ROBOT_START = "开始游戏";								// 게임 시작
    public const string ROBOT_SHOW_ABILLITY = "查看能力值";							// 능력치 보기
    public const string ROBOT_SELECT = "选择机器人";									// 로봇 선택
    public const string ROBOT_PARTS = "部件设置";									// 파츠 설정 
    public const string ROBOT_RELAY = "交替选择";									// 릴레이 선택

	// UIPurchasePopup 관련
    public const string PURCHASE_VIP1 = "VIP 02 特殊优惠";
    public const string PURCHASE_VIP2 = "VIP 03 特殊优惠";
    public const string PURCHASE_VIP3 = "VIP 04 特殊优惠";
    public const string PURCHASE_VIP4 = "VIP 05 特殊优惠";
    public const string PURCHASE_VIP5 = "VIP 06 特殊优惠";
    public const string PURCHASE_CUR_RANK = "您目前是VIP等级。";											// 회원님의 현재 등급은 입니다.
    public const string PURCHASE_NEXT_RANK = "要成为VIP用户需\n充值100石榴石";
    public const string PURCHASE_VIP_BONUS = "查看VIP等级\n优惠待遇";				// VIP 등급 보기 VIP 등급 혜택 보기
    public const string PURCHASE_MOVE_CHARGE = "充值菜单\n返回";													// 충전메뉴\n돌아가기
    public const string PURCHASE_OK = "确认";															// 확인
    public const string PURCHASE_GARNET = "石榴石";															// 石榴石
    public const string PURCHASE_GOLD = "金币";															// 골드
    public const string PURCHASE_CUBE = "魔方";															// 큐브
    public const string PURCHASE_BONUS = "VIP特权";														// VIP혜택은
    public const string PURCHASE_ACCESS = "登录礼包";													// 접속보상
    public const string PURCHASE_RANK = "VIP专属";														// VIP특권
    /// <summary>
    /// CONTENT1 holds the bonus rates, CONTENT2 the daily gifts and CONTENT3 the tier-reach gifts.
    /// The figures are fixed text for each tier.
    /// </summary>
    public const string PURCHASE_VIP1CONTENT1 = "1. 获得经验值上升 5% \n2. 获得金币上升 5%";				// 1.경헊치 획득량 5% 상승 \n2.금화 획득량 5% 상승
    public const string PURCHASE_VIP1CONTENT2 = "1. 每日赠送1个魔方 \n2. 每日赠送500金币。";												// 1.매일 큐브 1개 상승 \n2.매일 500金貨 추가
    public const string PURCHASE_VIP1CONTENT3 = "1. 达成等级时赠送5个延续胶囊。";												// 1.등급 달성 시 캡슐 5개 제공
    public const string PURCHASE_NOTICE = "VIP礼品以邮寄方式赠送。";													// VIP혜택은 우편함으로 지급됩니다.
    public const string PURCHASE_VIP2CONTENT1 = "1. 获得经验值上升 10% \n2. 获得金币上升 10%";				// 1.경험치 획득량 10% 상승 \n2.금화 획득량 10% 상승
    public const string PURCHASE_VIP2CONTENT2 = "1. 每日赠送2个魔方 \n2. 每日赠送1000金币";					// 1.매일 큐브 2개 상승 \n2.매일 1000金貨 추가
    public const string PURCHASE_VIP2CONTENT3 = "1. 达成等级时赠送7个延续胶囊 \n2. 达成等级时赠送7个机器人防御膜";					// 1. 등급 달성 시 캡슐 7개 제공 \n2. 등급 달성 시 로봇 량자막 7개
    public const string PURCHASE_VIP3CONTENT1 = "1. 获得经验值上升15% \n2. 获得金币上升15%";				// 1.경험치 획득량 15% 상승 \n2.금화 획득량 15% 상승
    public const string PURCHASE_VIP3CONTENT2 = "1. 每日赠送3个魔方 \n2. 每日赠送1500金币";					// 1.매일 큐브 3개 제공 \n2.매일 1500金貨 지급
    public const string PURCHASE_VIP3CONTENT3 = "1. 达成等级时赠送10个延续胶囊 \n2. 达成等级时赠送10个机器人防御膜 \n3. 达成等级时赠送10个交替胶囊";				// 1. 등급 달성 시 캡슐 10개 제공
    public const string PURCHASE_VIP4CONTENT1 = "1. 获得经验值上升20% \n2. 获得金币上升20%";				// 1.경험치 획득량 20% 상승 \n2.금화 획득량 20% 상승
    public const string PURCHASE_VIP4CONTENT2 = "1. 每日赠送4个魔方 \n2. 每日赠送2000金币";					// 1.매일 큐브 4개 제공 \n2.매일 2000金貨 지급
    public const string PURCHASE_VIP4CONTENT3 = "1. 达成等级时赠送15个延续胶囊 \n2. 达成等级时赠送15个机器人防御膜 \n3. 达成等级时赠送15个交替胶囊";				// 1. 등급 달성 시 캡슐 15개 제공
    public const string PURCHASE_VIP5CONTENT1 = "1. 获得经验值上升30% \n2. 获得金币上升30%";				// 1.경험치 획득량 30% 상승 \n2.금화 획득량 30% 상승
    public const string PURCHASE_VIP5CONTENT2 = "1. 每日赠送5个魔方 \n2. 每日赠送3000金币";					// 1.매일 큐브 5개 제공 \n2.매일 3000金貨 지급
    public const string PURCHASE_VIP5CONTENT3 = "1. 达成等级时赠送20个延续胶囊 \n2. 达成等级时赠送20个机器人防御膜 \n3. 达成等级时赠送20个交替胶囊"; // 1. 등급 달성 시 캡슬 20개 제공
    public const string ENTER_GAME = "进入游戏";													// 게임입장
    public const string MARKET = "机甲库";															// 상 점

	// AddFriendData.cs 신규 초대부분 리소스 갱신!
	public const string CsFriendInviteOK = "CsFriendInviteOK";											// 초대 사용
	public const string UISendCubeButton = "UISendCubeButton";											// 큐브숑숑 Green하려 있다 큐브선물하기
	public const string UIPesterCubeButton = "UIPesterCubeButton";										// 큐브숑숑 Red하려 있다 큐브요청하기
	public const string UIBlockMyPostOKButton = "UIBlockMyPostOKButton";										// 큐브숑숑 큐브요청차단하기

    // @@@ 일시처리 PauseUI BattleUI  스크립트 함수명 에러로 인한 리소스명.
	public const string CsReturnMenu = "CsReturnMenu";
	public const string CsReturnGame = "CsReturnGame";										//  게임으로돌아가기

	// 미션 / 일시정지 / 출석
	public const string ATTENDANCE = "参与";
	public const string GAME_PLYA = "玩一局游戏";
	public const string LEVEL_UP = "机器人升级";
	public const string INVITE_FRIEND = "机甲库 进行特殊抽奖";
	public const string CUBE_PRESENT = "机甲库 进行普通抽奖";
	public const string ACKNOWLEDGEMENTS = "答谢好友";
	public const string WIINNER = "购买魔方";
	public const string IMPRESSING = "炫耀";
	public const string NEW_RECORD = "打破最高记录";
	public const string BUY_GARNET = "购买石榴石";
	public const string BUY_ITEM = "购买道具";
	public const string THANKS_FRIEND = "购买金币";
	public const string BOAST_FRIEND = "排名上升";
	public const string GAME_RESUME = "继续";
	public const string GAME_REPLAY = "重新开始";
	public const string GAME_QUIT = "退出";
	public const string ATTEND_TITLE = "今天的签到礼品";
	public const string ATTEND_CONTENT = "每天签到获取更好的礼品吧！";
	public const string PRESEND_CHANGE = "交换礼品";
	public const string LOGIN_CONTENT = "请输入昵称(2~6个汉字或者4~8个字母)";
	public const string MISSION_TITLE = "确认今天任务";
	public const string TUTOR_TOUCH = "点击画面可使用菜单.";
	public const string BULLET_NUM = "剩余子弹数量 : ";
	public const string DESTROY_TRAP = "破坏陷阱";
	public const string SHOP_ONLY = "机甲库专卖，无法在游戏中获得";
	public const string LEVEL = "等级";
	/// <summary>
	/// The leading space lets a robot name be prefixed. {0} is the robot name.
	/// </summary>
	public const string ROBOT_BUY_SUCCESS = " 完成机器人购买。\n选择 {0}为进入游戏机器人。";
	public const string ALREADY_BUY_CHARACTER = "已购买过的人物。";
	public const string BUYING_ROBOT = "正在购买机器人";
	public const string ERROR_REPORT1 = "连接服务器有误。\n请重新开始。";
	public const string REFRESH_SHOP = "正在更新机甲库信息。";
	public const string REFRESH_SHOP_SUCCESS = "完成机甲库目录更新。";
	public const string NOT_REFRESH_TIME = "还没到更新时间。";
	public const string OVERLAP_VALUE = "重复的值。";
	public const string UP_PET = "正在升级宠物。";
	/// <summary>
	/// The leading space lets a part name be prefixed.
	/// </summary>
	public const string UP_SUCCESS = " 强化完成。";
	public const string UP_PARTS = "正在升级部件。";
	public const string PART_ATK_SPEED = "攻击速度 : ";
	public const string GUN_ATK = "枪械攻击力 : ";
	public const string THREE_BOOSTER = "3段助推跳跃";
	public const string DOWNHILL_BOOSTER = "滑翔助推";
	public const string PARTS_FIRST_BUY = "先购买机器人后进行部件抽奖";
	public const string PROGRESSING_PARTS = "正在进行部件抽奖";
	public const string ERROR_MESSAGE2 = "通信有误。\n请关闭游戏后重新开始。";
	/// <summary>
	/// {0} is the part name.
	/// </summary>
	public const string NEW_PARTS_GET = "[！！抽中新部件]\n\n-抽中部件：{0}-\n恭喜获得新部件.";
	/// <summary>
	/// Formatted with string.Format, this needs at least three arguments because it references {2}.
	/// The text never shows {1}, but a call with only two arguments throws FormatException.
	/// </summary>
	public const string KEEP_PARTS_GET = "[抽中拥有部件]\n\n-抽中部件：{0}Lv。{2}-\n已拥有的部件。强化等级上升啦！";
	public const string BUYING_ITEM = "正在购买道具";
	public const string BUYING_GOLD = "正在购买金币";
	public const string COMPLETE_GOLD = "完成金币购买";
	public const string ALREADY_BUY_DATA = "已购买的记录。";
	public const string NOTHING_ITEM = "尚未拥有的道具。";
	public const string ERROR_MESSAGE3 = "出现错误。关闭游戏后重新开始。";
	public const string VERIFY_ERROR = "验证错误。";
	public const string ERROR = "错误。";
	public const string RECEIPT_ERROR = "认证书错误。";
	public const string BUYING_PARTS = "正在购买装备。";
	public const string BUYING_PET = "正在购买宠物。";
	public const string BUYING_CUBE = "正在购买魔方。";
	public const string COMPLETE_CUBE = "完成魔方购买。";
	public const string ATTACH_ARTICLE = "领取附件物品。";
	public const string ALL_ARTICLE = "收取了所有邮件。";
	public const string RECEIVE_ARTICLE = "收信中";
	public const string SELECT_PLAY_ROBOT = "选择为进入游戏机器人吗？";
	public const string SELECT_RELAY_ROBOT = "选择为接替机器人吗？";
	public const string PLAY_ROBOT_SELECT = "被选为进入游戏机器人。";
	public const string RELAY_ROBOT = "正在选择接替机器人。";
	public const string RELAY_ROBOT_SELECT = "被选为接替机器人。";
	public const string ALREADY_PLAYING_FRIEND = "是已进入游戏的朋友。";
	public const string EMPTY_ROBOT = "尚未拥有的机器人。";
	public const string SERVER_ERROR = "服务器链接出错。";
	public const string SELECTING_ROBOT = "正在选择机器人。";
	public const string CANCEL_MSG = "关闭";
	/// <summary>
	/// {0} is the attendance day number.
	/// </summary>
	public const string ATTEND_DAY = "{0}日";
	public const string NOT_GET_MAIL = "正在设置拒收邮件。";
	public const string LOADING_MAIL = "正在加载邮件信息。";
	public const string SELECT_ROBOT_EMPTY = "没有所选机器人。";
	public const string WEEK_TITLE = "本周排名";
	public const string WEEK_RANK = "周排名";
	public const string WEEK_RANK_FRIEND = "好友排名";
	public const string WEEK_VICTORY_FRIEND = "胜者";
	public const string WEEK_RANK_PRESENT = "排名礼品";
	public const string WEEK_RANK_PEOPLE_NUM = "名";
	public const string EMPTY_MAIL = "无收取的邮件。";
	public const string ARTICLE_MAIL = "收取所有邮件吗？";
	public const string REQUEST_SIGN = "错误的结算请求。";
	public const string SIGN_FAIL = "结算失败。";
	public const string MISSION_CONTENT = "";
	public const string GET_MAIL_MESSAGE = "第一个签到礼品到了!";
	public const string GET_PRESENT = "已接收中奖礼品.";
	public const string BEST_DISTANCE = "最远前进距离";
	public const string BEST_NORMAL_SCORE = "最高普通分数";
	public const string BEST_COMBO = "最高combo次数";
	public const string BEST_GOLD = "金币获得数最高纪录";
	public const string BEST_EXPERIENCE = "经验获得值最高纪录";
	public const string TOTAL_PLAY = "游戏总次数";
	public const string TOTAL_GOLD = "获得金币总数";
	public const string WEEK_RANK_REWARD = "周排名成绩";
	public const string WEEK_SAVE = "周保存游戏状态";
	public const string BEST_SCORE = "最高分数";
	/// <summary>
	/// This is the currency unit shown after prices, matching the 元 in GARNET_PURCHASE_INFORMATION.
	/// </summary>
	public const string UNIT = "元";

	// 객체 검출    |
    public const string OB_NAME_GlobalData = "GlobalData";
    public const string OB_NAME_OKButton = "OKButton";
    public const string OB_NAME_GCMReciver = "GCMReciver";
    public const string OB_NAME_ShopManager = "ShopManager";

    /// <summary>
    /// Unity appends "(Clone)" to the names of instantiated prefab copies. A lookup by name must
    /// include this suffix, or it will miss the spawned popup.
    /// </summary>
    public const string OB_NAME_ActivePointPopup = "ActivePointPopup(Clone)";


    /// <summary>
    /// The literal 0 sits between the two placeholders, so Format(s, 2, 3) gives "Gacha_203_Ani".
    /// The second argument must be a single digit to keep that two-character suffix shape.
    /// </summary>
    public const string OB_NAME_GACHA_ANI = "Gacha_{0}0{1}_Ani";
    public const string OB_NAME_ACTIVE_GACHA_ANI = "Present_Ani";




    public const string JSON_KEY = "GameTableKey0123456789abcdefghij";

    public const string UK_KEY = "GameRequestKey0123456789abcdefgh"; // uk key
    /// <summary>
    /// The middle of every salted reply key: requestCode[0..6] + REPLY_SALT + requestCode[-6..] is 32 characters.
    /// </summary>
    public const string REPLY_SALT = "GameReplySalt0123456";
	/// <summary>
	/// This base ends with "/". The relative URL_* endpoint paths below have no leading slash, so
	/// appending one to it yields exactly one separator.
	/// </summary>
	public static readonly string URL_SERVER = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:9091/";
	public const string ROBOPARTS_PATH = "!/assets/RoboParts(And).unity3d";
    public const string URL_JSONSERVER = "http://robocdndev.gamestudio.example/JsonData/";
    /// <summary>
    /// This scheme prefix combines with an application data path and one of the "!/assets/" paths
    /// to form the bundle address.
    /// </summary>
    public const string URL_ASSETSERVER = "jar:file://";
	public const string URL_CS_CENTER = "http://robowebhelpdev.gamestudio.example";

    public const string URL_COMMUNITY = "https://www.facebook.com/gamestudio.example/";
    public const string URL_NOTICE = "http://robowebnews.gamestudio.example/";

	public const string URL_CONDITION = "http://robowebhelp.gamestudio.example/Rules/Service";
	public const string URL_PRIVATE_INFO = "http://robowebhelp.gamestudio.example/Rules/Privacy";
	//event popup
	public const string URL_EVENT_POPUP_IMAGE = "http://robocdndev.gamestudio.example/EventImages/roboevent.png";
	public const string URL_EVENT_POPUP = "http://robowebnews.gamestudio.example";

	public const string URL_APP_STORE = "https://play.google.com/store/apps/details?id=com.Evdevan.RoboSmash";


    /// <summary>
    /// These are controller/action paths relative to URL_SERVER.
    /// </summary>
    public const string URL_USER_RECORD = "User/UserRecord";
    public const string URL_ACTIVEPOINT_CHANGE = "Active/ActiveChange";
    public const string URL_BLOCK_PUSH = "User/BlockPush";
    public const string URL_CHECKUUID = "Account/CheckUUID";
    public const string URL_CHECKNAME = "Account/CheckName";
    public const string URL_ACCOUNT_AUTH = "Account/Auth";
    public const string URL_BASE_INFO = "User/BaseInfo";
    public const string URL_BLOCK_POST = "Post/BlockPost";
    public const string URL_FRIEND_INVITE = "Friend/FriendInvite";
    public const string URL_MAIN_CHA_INFO = "Character/MainChaInfo";
    public const string URL_GLOBAL_RANKING_LIST = "User/GlobalRankingList";
    public const string URL_FRIEND_LEAGUEINFO = "Friend/FriendLeagueInfo";
    public const string URL_FRIEND_LEAGUEGIFT = "Post/FriendLeagueGift";
    public const string URL_MISSION_LIST = "Mission/MissionList";
    public const string URL_MY_RECORD = "User/MyRecord";
    public const string URL_PART_LIST = "Part/PartList";
    public const string URL_PARTPRIVIEW_LIST = "Part/PartPreviewList";
    public const string URL_PLAY_WITH_NPC = "Npc/PlayWithNpc";
	public const string URL_PURCHASE_CARD = "Part/PurchaseCard";
	public const string URL_PURCHASE_CHAR = "Character/PurchaseCharacter";
    public const string URL_PURCHASE_GACHA = "Gacha/PurchaseGacha";
    public const string URL_PURCHASE_GAME_ITEM = "Shop/PurchaseGameItem";
    public const string URL_PURCHASE_GOLD = "Shop/PurchaseGold";
    public const string URL_PURCHASE_MONEY_POINT = "Shop/PurchaseMoneyPoint";
	public const string URL_PURCHASE_MONEY_POINTS = "Shop/PurchaseMoneyPointS";
	public const string URL_CREATEPAYLOAD = "Purchase/CreatePayLoad";
	public const string URL_VERIFYPAYLOAD = "Purchase/VerifyPayLoad";
	public const string URL_PURCHASE_PART = "Part/PurchasePart";
	/// <summary>
	/// Pet purchase shares the part purchase endpoint. Each constant is separate, so changing one
	/// does not change the others.
	/// </summary>
	public const string URL_PURCHASE_PET = "Part/PurchasePart";
    public const string URL_PURCHASE_PLAY_POINT = "Shop/PurchasePlayPoint";
	/// <summary>
	/// Card, part and pet upgrades all use the same path. Editing one constant redirects only the
	/// callers that use it.
	/// </summary>
	public const string URL_UPGRADE_CARD = "Part/UpgradePart";
	public const string URL_UPGRADE_PART = "Part/UpgradePart";
	public const string URL_UPGRADE_PET = "Part/UpgradePart";
    public const string URL_RECEIVE_POST = "Post/ReceivePost";
    public const string URL_SELECT_CARD = "Part/SelectCard";
    public const string URL_SELECT_CHARACTER = "Character/SelectCharacter";
    public const string URL_SELECT_PART = "Part/SelectPart";
    public const string URL_SELECT_PET = "Part/SelectPet";
    public const string URL_SELECT_RELAY = "Character/SelectRelay";
    public const string URL_SEND_POST = "Post/SendPost";
	public const string URL_PESTER_POST = "Post/PesterPost";
    public const string URL_USER_DETAIL_INFO = "User/UserDetailInfo";
    public const string URL_USER_GACHA_INFO = "Gacha/UserGachaInfo";
    public const string URL_USER_GACHA_REFRESH = "Gacha/UserGachaRefresh";
    public const string URL_USER_USER_ITEM_LIST = "User/UserItemList";
    public const string URL_CHARACTER_LIST = "Character/CharacterList";
    public const string URL_COUPON_REGISTER = "Coupon/CouponRegister";
    public const string URL_GAME_END = "Game/GameEnd";
    public const string URL_GAME_START = "Game/GameStart";
    public const string URL_POST_INFO = "Post/PostList";
	public const string URL_User_Out = "User/UserOut";
	public const string URL_POST_REVIEW_REWARD = "Post/ReviewReward";
	/// <summary>
	/// This is a one-character fragment, not a full path.
	/// </summary>
	public const string URL_IPHONEASSET = "i";
	public const string URL_MOBGROUP1 = "!/assets/MobGroup1.unity3d";
	public const string URL_MOBGROUP2 = "!/assets/MobGroup2.unity3d";
	public const string URL_MOBGROUPAIR = "!/assets/MobGroupAir.unity3d";
	public const string URL_MOBGROUPTRAP = "!/assets/MobGroupTrap.unity3d";
	public const string URL_MOBGROUPITEMBOX = "!/assets/MobGroupItemBox.unity3d";
	/// <summary>
	/// The boss bundle file names are used as they stand. URL_BOSS7 to URL_BOSS10 do not continue
	/// the 1000x numbering, so a bundle index cannot be derived from the constant number.
	/// </summary>
	public const string URL_BOSS1 = "!/assets/10001.unity3d";
	public const string URL_BOSS2 = "!/assets/10002.unity3d";
	public const string URL_BOSS3 = "!/assets/10003.unity3d";
	public const string URL_BOSS4 = "!/assets/10004.unity3d";
	public const string URL_BOSS5 = "!/assets/10005.unity3d";
	public const string URL_BOSS6 = "!/assets/10006.unity3d";
	public const string URL_BOSS7 = "!/assets/11003.unity3d";
	public const string URL_BOSS8 = "!/assets/11004.unity3d";
	public const string URL_BOSS9 = "!/assets/11005.unity3d";
	public const string URL_BOSS10 = "!/assets/11006.unity3d";

	public const string URL_TITEL_PNG_DOWN = "http://robocdndev.gamestudio.example/EventImages/robo_banner_1.png";
	
	
    // GoogleAnalytics
    // Stage
    public const string Prologue = "Prologue";
    public const string Intro = "Intro";
    public const string Stage = "Stage";
    public const string GameResult = "GameResult";
    public const string IntroMovie = "IntroMovie";
    public const string KakaoSplash = "KakaoSplash";

	public const string ConditionAgreement = "Agreement";
    public const string KakaoLogin = "KakaoLogin";

    public const string FirstPlayEnd = "FirstPlayEnd";
    public const string SecondPlayStart = "SecondPlayStart";

    public const string StoreOpen = "StoreOpen";
    public const string StoreLeavePopupConfirm = "StoreLeavePopupConfirm";
    public const string GachaSpecialPopupCancel = "GachaSpecialPopupCancel";
    public const string GarnetPurchasePopupConfirm = "GarnetPurchasePopupConfirm";
    public const string PartsListOpen = "PartsListOpen";
    public const string PartListLeilaOpen = "PartListLeilaOpen";
    public const string PartListVarnesOpen = "PartListVarnesOpen";
    public const string PartListNovaOpen = "PartListNovaOpen";
    public const string PartListPilotOpen = "PartListPilotOpen";
    public const string VipButtonClick = "VipButtonClick";
    public const string VipPopupReturnPurchase = "VipPopupReturnPurchase";
    public const string SpecialOfferPurchaseClick = "SpecialOfferPurchaseClick";
    public const string SpecialOfferPurchaseConfirm = "SpecialOfferPurchaseConfirm";
    public const string GoldPurchasePopupConfirm = "GoldPurchasePopupConfirm";


    /// <summary>
    /// These are storage key names. Changing one orphans any value already saved under the old key.
    /// </summary>
    public const string SAVE_PAYMENT_POPUP_TIME = "SavePaymentPopupTime";
	public const string SAVE_EVENT_POPUP_TIME = "SaveEventPopupTime";

    public const string InviteFriend = "InviteFriend";
    public const string CubeSend = "CubeSend";
    public const string CubeRequest = "CubeRequest";
    public const string PushOff = "PushOff";
    public const string ActivePointButtonClick = "ActivePointButtonClick";
    public const string MissionButtonClick = "MissionButtonClick";
    public const string NoticeButtonClick = "NoticeButtonClick";
    public const string CommunityButtonClick = "CommunityButtonClick";
    public const string TutorialButtonClick = "TutorialButtonClick";
    public const string CouponSubmit = "CouponSubmit";
    public const string MyRecordButtonCLick = "MyRecordButtonCLick";
    public const string QuitButtonClick = "QuitButtonClick";
    public const string LogoutButtonClick = "LogoutButtonClick";

    public const string PurchaseGarnet = "PurchaseGarnet";
    public const string PurchaseGold = "PurchaseGold";
    public const string PurchaseCube = "PurchaseCube";
    public const string GachaSpeical = "GachaSpeical";
    public const string GachaNormal = "GachaNormal";
    public const string GachaListRefresh = "GachaListRefresh";
    public const string PurchaseItem = "PurchaseItem";
    public const string PurchasePet = "PurchasePet";
    public const string PurchaseChar = "PurchaseChar";
    public const string CallStartGame = "CallStartGame";
    public const string CallResumeGame = "CallResumeGame";
    public const string CallPauseGame = "CallPauseGame";
    public const string CallSetUsn = "CallSetUsn";
    public const string CallOpenOfferWall = "CallOpenOfferWall";

    public const string IOS_adPOPcorn_app_key = "YOUR_ADPOPCORN_APP_KEY";
    public const string IOS_adPOPcorn_hash_key = "YOUR_ADPOPCORN_HASH_KEY";
    /// <summary>
    /// Marks which currency a gacha draw uses. GARNET_GAMBLE_MSG and GARNET_NORMAL_MSG describe the
    /// garnet and gold draws.
    /// </summary>
    public const string GACHA_TYPE_GARNET = "A";
    public const string GACHA_TYPE_GOLD = "B";

    //kakao_send
    public const string SEND_IMAGE_TITLE = "robo_banner_1.png";
    public const string GAME_START = "GameStart";

    // 변신랭킹
    public const string BOSS = "Boss";
    public const string PLAY_GAME = "PlayGame";

    // 게스트 로그인
    public const string Guest = "Guest";

    // GoogleAnalytics 부속물 Format용
    public const string LOGIN_ID = "LOGIN_ID";
    public const string AP_GET = "AP";

	//인증 
	public const string CONDITION_APPLY = "CONDITION_APPLY";
	public const string APPLY = "APPLY";

	public const string GameCompleteCount = "GameCompleteCount";
    public const string PREFAB_GarnetPurchasePopup = "GarnetPurchasePopup";
    public const string PREFAB_PATH_PaymentsBenefitPopup = "Prefabs/Lobby/PaymentsBenefitPopup";

    // garnet bead
    public const string GARNET20 = "com.evdevan.robosmash_1000010";
    public const string GARNET55 = "com.evdevan.robosmash_1000011";          //GARNET And Ver.Asset ID
    public const string GARNET115 = "com.evdevan.robosmash_1000012";
    public const string GARNET360 = "com.evdevan.robosmash_1000013";
    public const string GARNET650 = "com.evdevan.robosmash_1000014";
    public const string GARNET1500 = "com.evdevan.robosmash_1000015";


    /// <summary>
    /// This second set of six products uses its own id range. Pick the set by constant, not by
    /// editing ids.
    /// </summary>
    public const string GARNET30 = "com.evdevan.robosmash_1000020";
    public const string GARNET83 = "com.evdevan.robosmash_1000021";
    public const string GARNET173 = "com.evdevan.robosmash_1000022";
    public const string GARNET540 = "com.evdevan.robosmash_1000023";
    public const string GARNET975 = "com.evdevan.robosmash_1000024";
    public const string GARNET2250 = "com.evdevan.robosmash_1000025";

	/// <summary>
	/// These lower-case keys are identifiers, separate from the display names such as ELIAS_NAME.
	/// </summary>
	public const string NAME_ELIAS ="elias";				//에리아스
	public const string NAME_LEIRA ="leira";					//레이라
	public const string NAME_VARNS ="varns";				//반스
	public const string NAME_NOVA  ="nova";					//노바

    /// <summary>
    /// This is a Resources-style path with no file extension.
    /// </summary>
    public const string NOVA_COURSE = "Prefabs/Lobby/nova";

    /// <summary>
    /// Returns the tip count, currently 21. Valid indexes for FindTootip are 0 to this value minus
    /// 1.
    /// </summary>
    public static int GetTootipSize()
    {
        return strArrayToolTip.Length;
    }

    /// <summary>
    /// Indexes the array directly with no bounds check. An index below 0 or at or above
    /// GetTootipSize() throws IndexOutOfRangeException, so callers picking a random tip should draw
    /// from [0, GetTootipSize()).
    /// </summary>
    public static string FindTootip(int _iIndex)
    {
        return strArrayToolTip[_iIndex];
    }

    /// <summary>
    /// Tip order is not fixed by any id; FindTootip reaches entries only by position. Inserting or
    /// removing an entry shifts every later index, and GetTootipSize follows the new length
    /// automatically.
    /// </summary>
    static string[] strArrayToolTip = {
"用助推道具体验更加容易的游戏吧。 \n(游戏开始时可以选择助推道具.)",
"在部件说明册中确认所有部件。 \n(机甲库/部件设置中点击部件图鉴。)",
"用陷阱破坏属性武器破坏陷阱吧。 \n(在部件设置中确认各部件的能力。)",
"强化部件挑战更高目标！ \n(部件设置中可以用金币强化部件。)",
"以TAG选择朋友并获得帮助！ \n(在游戏开始中可以选择TAG机器人。)",
"击溃普通小怪获得combo。 \n(每10个combo可发动一次特殊攻击。)",
"以延续胶囊挑战最高分吧! \n(在开始游戏中购买所需的道具。)",
"以弹夹道具克服装弹手的界限！ \n(游戏开始中购买所需道具。)",
"挑战今天的任务获取礼品吧！ \n(游戏开始中确认今天的任务。)",
"操纵卡/在部件设置里购买宠物。 \n(操纵卡PET的能力适用于所有机器人。)",
"在机甲库挑战幸运特殊部件! \n(在机甲库以选取获得高级部件吧。)",
"游戏难度大？ \n重新开始向导吧！ \n(向导从设置中随时可以进入游戏。)",
"把部件强化到25级! \n(机器人设置>部件设置里可进行强化。)",
"以更强的部件装备我的机器人! \n> 机器人设置>部件设置里购买部件 \n> 在机甲库选取时选取高等级部件",
"各部件的等级以金>银>铜划分， \n星型越多可发挥高能力!",
"人物卡和PET可在部件设置里 \n购买及强化，使用。",
"使用金等级的枪， \n发射强力的贯通电子束攻击!",
"VIP等级在每次上升时 \n可获得多样的优惠待遇！ \n(点击VIP键查看各等级优惠待遇。)",
"以活跃度挑战幸运吧！ \n(在大厅点击礼品箱。)",
"在部件设置里可购买更强的 \n部件进行强化并使用。",
"在机器人设置里购买强力的机器人 \n与初始机器人交替使用。"
};
}
